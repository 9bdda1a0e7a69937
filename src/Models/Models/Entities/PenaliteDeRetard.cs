/*
 * Defines a late-penalty lookup edited by Nom alone. Mapper projects Id and Nom, GetEntity returns
 * a new instance without Id, and EntityUpdater copies Nom onto an existing entity.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

[ParameterAdd]
[ParameterDelete]
public class PenaliteDeRetard : AbstractParametrableEntity<PenaliteDeRetard, PenaliteDeRetard>
{

    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Nom", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }

    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<PenaliteDeRetard, PenaliteDeRetard>> Mapper
    {
        get
        {
            // The linked contracts are not projected, so ContratSousTraitances on the result is
            // the empty default list.
            return (u) => new PenaliteDeRetard
            {
                Id = u.Id!,
                Nom = u.Nom!
            };
        }
    }
    public override void EntityUpdater(PenaliteDeRetard entity)
    {
        entity.Nom = Nom;

    }

    /// <summary>
    /// Only Nom is carried over, so the returned penalty has no Id.
    /// </summary>
    public override async Task<PenaliteDeRetard> GetEntity()
    {
        return new PenaliteDeRetard()
        {
            Nom = Nom
        };
    }

    [JsonIgnore]
    public virtual List<ContratSousTraitance> ContratSousTraitances { get; set; } = [];
}
