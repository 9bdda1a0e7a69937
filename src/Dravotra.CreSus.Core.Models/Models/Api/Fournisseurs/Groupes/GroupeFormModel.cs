/*
 * Holds a group form model annotated for DataAnnotations validation and a view model whose
 * expression projects an Etablissement into a row with its Siren, name, group code and status.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Querying;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs.Groupes;

public class GroupeFormModel : IValidable
{
    [Required(ErrorMessage = "Le code du groupe est manquant")]
    public string CodeGroupe { get; set; }
    [Required(ErrorMessage = "Le nom du groupe est manquant")]
    public string NomGroup { get; set; }
    public bool New { get; set; }
    public bool IsDeletedGroupe { get; set; }

    public List<string> FournisseurGroupIds { get; set; } = [];

    public List<string> FournisseurDelIds { get; set; } = [];

    /// <summary>
    /// Required rejects null, so an empty FournisseurGroupIds makes this computed member fail
    /// validation with its message; any id makes it true.
    /// </summary>
    [Required(ErrorMessage = "Un groupe doit avoir au moins un fournisseur.")]
    public bool? _controlAnyFournisseur => FournisseurGroupIds.Any()
        ? true
        : null;
}

public class GroupeFournisseurViewModel : ISelectMapper<Etablissement, GroupeFournisseurViewModel>
{
    public string Id { get; set; }
    public string Siren { get; set; }
    public string RaisonSocial { get; set; }
    public string CodeGroupe { get; set; }
    public EStatutEtablissement Statut { get; set; }


    /// <summary>
    /// The projection is an expression that a LINQ provider can translate; JsonIgnore and NotMapped
    /// keep it out of serialization and entity mapping. RaisonSocial falls back to an empty string.
    /// </summary>
    [JsonIgnore]
    [NotMapped]
    public Expression<Func<Etablissement, GroupeFournisseurViewModel>> Mapper => e => new GroupeFournisseurViewModel
    {
        Id = e.Id,
        Siren = e.Siren,
        RaisonSocial = e.Nom ?? "",
        CodeGroupe = e.CodeGroupe,
        Statut = e.Statut,
    };
}
