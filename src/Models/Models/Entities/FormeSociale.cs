/*
 * Defines a legal-form lookup whose only editable value is Nom. Mapper projects Id and Nom,
 * GetEntity builds an instance carrying Nom alone with no Id, and EntityUpdater copies Nom onto an
 * existing entity.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

[ParameterAdd]
[ParameterDelete]
public class FormeSociale : AbstractParametrableEntity<FormeSociale, FormeSociale>
{

    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Nom", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }

    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<FormeSociale, FormeSociale>> Mapper
    {
        get
        {
            // Only Id and Nom are projected, so Etablissements on the result is the empty default
            // list.
            return (u) => new FormeSociale
            {
                Id = u.Id!,
                Nom = u.Nom!
            };
        }
    }
    public override void EntityUpdater(FormeSociale entity)
    {
        entity.Nom = Nom;

    }

    public override async Task<FormeSociale> GetEntity()
    {
        return new FormeSociale()
        {
            Nom = Nom
        };
    }

    [JsonIgnore]
    public virtual List<Etablissement> Etablissements { get; set; } = [];
}
