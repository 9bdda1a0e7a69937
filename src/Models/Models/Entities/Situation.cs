/*
 * Defines a situation lookup with a name and two flags, shown as table columns, labelled for
 * creating an acceptance report and a subcontracting contract. Mapper, GetEntity and EntityUpdater
 * each carry Nom and both flags, so all three must change together when a field is added.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

[ParameterAdd]
[ParameterDelete]
public class Situation : AbstractParametrableEntity<Situation, Situation>
{

    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Situation", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }


    /// <summary>
    /// Unlike Nom, the flags are not marked required and default to false.
    /// </summary>
    [ParameterEdit(EParameterType.Boolean, "Création de PV de recette", EParameterDisplayType.Table)]
    public bool CreationPVR { get; set; }

    [ParameterEdit(EParameterType.Boolean, "Création de contrat de sous-traitance", EParameterDisplayType.Table)]
    public bool CreationCST { get; set; }

    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<Situation, Situation>> Mapper
    {
        get
        {
            // Etablissements is not projected, so it stays null on the result.
            return (u) => new Situation
            {
                Id = u.Id!,
                Nom = u.Nom!,
                CreationPVR = u.CreationPVR,
                CreationCST = u.CreationCST
            };
        }
    } 
    public override void EntityUpdater(Situation entity)
    {
        entity.Nom = Nom;
        entity.CreationPVR = CreationPVR;
        entity.CreationCST = CreationCST;
    }

    /// <summary>
    /// Only Nom and the two flags are copied; the new instance has no Id.
    /// </summary>
    public override async Task<Situation> GetEntity()
    {
        return new Situation()
        {
            Nom = Nom,
            CreationPVR = CreationPVR, 
            CreationCST = CreationCST
        };
    }
    /// <summary>
    /// Nullable with no initializer, unlike the lists in the other parameter entities, so it is
    /// null until assigned or loaded.
    /// </summary>
    [JsonIgnore]
    public virtual List<Etablissement>? Etablissements { get; set; }
}
