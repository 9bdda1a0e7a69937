/*
 * Payment-condition parameter entity that the parameter screens can add and delete; only its
 * required name is editable, and the copy methods carry nothing beyond Id and Nom.
 */
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    [ParameterAdd]
    [ParameterDelete]
    public class ConditionPaiement : AbstractParametrableEntity<ConditionPaiement, ConditionPaiement>
    {
        [ParameterRequired]
        [ParameterEdit(EParameterType.String, "Condition de paiement", EParameterDisplayType.TitleWhiteNoBorder)]
        public override string Nom { get => base.Nom; set => base.Nom = value; }

        [JsonIgnore]
        public virtual List<Etablissement> Etablissements { get; set; }

        /// <summary>
        /// Query projection that keeps just Id and Nom, so Etablissements and the other base fields
        /// stay at their defaults.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public override Expression<Func<ConditionPaiement, ConditionPaiement>> Mapper
            => f => new ConditionPaiement()
            {
                Id = f.Id,
                Nom = f.Nom,
            };

        /// <summary>
        /// Builds a new entity holding only the name; its Id and dates come from the new instance's
        /// own initializers.
        /// </summary>
        public override async Task<ConditionPaiement> GetEntity()
        {
            return new ConditionPaiement()
            {
                Nom = Nom
            };
        }

        public override void EntityUpdater(ConditionPaiement entity)
        {
            entity.Nom = Nom;
        }
    }
}
