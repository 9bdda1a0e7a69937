/*
 * Shared base for deadline conditions: Echance is an optional day count and Depasse a flag, both
 * set by the constructor or by subclass Builder implementations.
 */
using Dravotra.CreSus.Core.Models.Models.Api.Alertes;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public abstract class AbstractConditionDateEcheance : AbstractCondition
    {
        /// <remarks>For EF</remarks>
        public AbstractConditionDateEcheance() : base() { }

        public AbstractConditionDateEcheance(int? echance, bool depasse, string nom, Utilisateur createur,string hastagDataJson) : base(nom, createur, hastagDataJson)
        {
            Echance = echance;
            Depasse = depasse;
        }

        public int? Echance { get; set; }
        public bool Depasse { get; set; }
    }
}
