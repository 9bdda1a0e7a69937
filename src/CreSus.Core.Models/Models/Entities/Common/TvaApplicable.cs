using System.Linq.Expressions;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

/// <summary>
/// Représente un objet TvaApplicable pour une prestation
/// </summary>
[ParameterAdd]
[ParameterDelete]
public class TvaApplicable : AbstractParametrableEntity<TvaApplicable, TvaApplicable>
{
    /// <summary>
    /// Nom du TvaApplicable
    /// </summary>
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "TVA applicable", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }
    
    /// <summary>
    /// Etablissements associés à cette TVA applicable
    /// </summary>
    [JsonIgnore]
    public virtual List<Etablissement>? Etablissements { get; set; }

    /// <summary>
    /// Expression Mapper pour les listes paramétrables
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<TvaApplicable, TvaApplicable>> Mapper => u => new TvaApplicable()
    {
        Id = u.Id,
        Nom = u.Nom,
    };

    /// <summary>
    /// Trigger appelé par la fonctionnionalité dynamique
    /// </summary>
    public override void EntityUpdater(TvaApplicable entity)
    {
        entity.Nom = Nom;
    }

    /// <summary>
    /// Récupérer ou créer l'entité associée aux Parametres si non existante
    /// </summary>
    /// <returns></returns>
    public override async Task<TvaApplicable> GetEntity() => new TvaApplicable()
    {
        Nom = Nom
    };
}
