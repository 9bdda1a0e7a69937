using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

/// <summary>
/// Workflow pour des demandes diverses avec une étape N1 et une N2 qui sont soit en //, soit en série. Pour la demande spécifiée dans l'Entity concrete
/// </summary>
public class AbstractWorkflow : AbstractEntityAchat
{
    /// <summary>
    /// Statut du workflow
    /// </summary>
    public EStatutWorkflow Statut { get; set; }
    
    /// <summary>
    /// Type du workflow
    /// </summary>
    public ETypeWorkflow? Type { get; set; }

    /// <summary>
    /// Montant de la demande
    /// </summary>
    public double? Montant { get; set; }

    /// <summary>
    /// Numéro incrémental
    /// </summary>
    public int? Numero { get; set; } = 0;
    
    /// <summary>
    /// Code de site
    /// </summary>
    public string CodeSite { get; set; }
    
    /// <summary>
    /// Numéro d'affaire
    /// </summary>
    public string? NumAffaire { get; set; }
    
    /// <summary>
    /// Date de travaux
    /// </summary>
    public DateTime? DateDeTravaux { get; set; }

    /// <summary>
    /// Lien vers le TDB concerné
    /// </summary>
    public string TableauDeBordId { get; set; }
    
    /// <summary>
    /// Id du fournisseur concerné
    /// </summary>
    public string FournisseurId { get; set; }
    
    /// <summary>
    /// Fournisseur concerné
    /// </summary>
    [ForeignKey(nameof(FournisseurId))] 
    public Etablissement Fournisseur { get; set; }
    
    /// <summary>
    /// Commentaire
    /// </summary>
    public string? Commentaire { get; set; }
    
    /// <summary>
    /// Date du commentaire
    /// </summary>
    public DateTime? DateCommentaire { get; set; }
    
    /// <summary>
    /// Id utilisateur ayant rédigé le commentaire
    /// </summary>
    public string? RedacteurCommentaireId { get; set; }
    
    /// <summary>
    /// Utilisateur ayant rédigé le commentaire
    /// </summary>
    [ForeignKey(nameof(RedacteurCommentaireId))] 
    public Utilisateur? RedacteurCommentaire { get; set; }
    
    /// <summary>
    /// Workflow (une commande peut avoir plusieurs workflow au cours du temps (avec numPropal différents))
    /// </summary>
    [JsonIgnore]
    public virtual List<EtapeWorkflow> Etapes { get; set; }
    
    /// <summary>
    /// Constructeur vide utilisé par l'EF
    /// </summary>
    public AbstractWorkflow() : base(null, null)
    {
    }

    /// <summary>
    /// Retourne une ViewModel contenant les données à afficher coté fournisseur
    /// </summary>
    /// <param name="numBu"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public virtual WorkflowViewModel GetViewModel(string numBu)
    {
        throw new NotSupportedException("Ne doit pas être appelé depuis l'abstract");
    }
}
