/*
 * Defines a check template row for one supplier type, with a category, description and Position,
 * built through the public constructor along with the base name and creator.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class ModeleControleEvaluation : AbstractEntityAchat
{
    public string Categorie { get; set; }
    public string Description { get; set; }
    public int Position { get; set; }

    public string TypeFournisseurId { get; set; }

    [ForeignKey("TypeFournisseurId")]
    public TypeFournisseur TypeFournisseur { get; set; }
    
    /// <summary>
    /// Protected, so outside code must supply every value through the public constructor; the base
    /// receives a null name and creator here.
    /// </summary>
    protected ModeleControleEvaluation() : base(null, null) { }

    public ModeleControleEvaluation(string nom, Utilisateur createur, string categorie, string description, int position, string typeFournisseurId) : base(nom,createur)
    {
        Categorie = categorie;
        Description = description;
        Position = position;
        TypeFournisseurId = typeFournisseurId;
    }
}
