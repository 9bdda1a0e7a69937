using System.Linq.Expressions;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

/// <summary>
/// Représente un objet Unite pour la prestation
/// </summary>
[ParameterAdd]
[ParameterDelete]
public class Unite : AbstractParametrableEntity<Unite, Unite>
{
    /// <summary>
    /// Nom de l'unité
    /// </summary>
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text,"Nom", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }


    /// <summary>
    /// Liste des postes associés
    /// </summary>
    [JsonIgnore]
    public virtual List<Poste> Postes { get; set; } = new List<Poste>();
    
    /// <summary>
    /// Expression Mapper pour les listes paramétrables
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<Unite, Unite>> Mapper => u => new Unite()
    {
        Id = u.Id,
        Nom = u.Nom,
    };

    /// <summary>
    /// Trigger appelé par la fonctionnionalité dynamique
    /// </summary>
    public override void EntityUpdater(Unite entity)
    {
        entity.Nom = Nom;
    }

    /// <summary>
    /// Récupérer ou créer l'entité associée aux Parametres si non existante
    /// </summary>
    /// <returns></returns>
    public override async Task<Unite> GetEntity() => new Unite()
    {
        Nom = Nom
    };
}
