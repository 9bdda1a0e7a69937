/*
 * Defines a payment-mode lookup edited in a parameter table by Nom alone. Mapper projects Id and
 * Nom, GetEntity returns a new instance with no Id, and EntityUpdater copies Nom onto the tracked
 * entity.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

[ParameterAdd]
[ParameterDelete]
public class ModeDePaiement : AbstractParametrableEntity<ModeDePaiement, ModeDePaiement>
{

    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Nom", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }

    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<ModeDePaiement, ModeDePaiement>> Mapper
    {
        get
        {
            // The linked ContratSousTraitances are not projected, so the result holds the empty
            // default list.
            return (u) => new ModeDePaiement
            {
                Id = u.Id!,
                Nom = u.Nom!
            };
        }
    }
    public override void EntityUpdater(ModeDePaiement entity)
    {
        entity.Nom = Nom;

    }

    public override async Task<ModeDePaiement> GetEntity()
    {
        return new ModeDePaiement()
        {
            Nom = Nom
        };
    }

    [JsonIgnore]
    public virtual List<ContratSousTraitance> ContratSousTraitances { get; set; } = [];
}
