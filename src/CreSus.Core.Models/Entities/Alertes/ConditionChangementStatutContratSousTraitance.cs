using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Condition qui sera vrai quand le contrat de sous traitance change de statut
    /// </summary>
    [DisplayName("Chagement de statut de Contat de sous-traitance")]
    [Detail("Cette alerte est envoyé quand le contrat de sous traitance change du statut X à Y")]
    public class ConditionChangementStatutContratSousTraitance : AbstractCondition
    {
        /// <remarks>For EF</remarks>
        public ConditionChangementStatutContratSousTraitance() : base() { }

        public ConditionChangementStatutContratSousTraitance(EStatutContratSousTraitance? ancientStatut, EStatutContratSousTraitance? nouveauStatut, string nom, Utilisateur createur, string hastagDataJson) : base(nom, createur, hastagDataJson)
        {
            AncientStatut = ancientStatut;
            NouveauStatut = nouveauStatut;
        }

        /// <summary>
        /// Nouveau statut du contrat de sous traitance 
        /// </summary>
        public EStatutContratSousTraitance? NouveauStatut { get; set; }

        /// <summary>
        /// Ancien Statut du contrat de sous taitrance
        /// </summary>
        public EStatutContratSousTraitance? AncientStatut { get; set; }

        public override void Builder(ConditionFormData condition)
        {
            AncientStatut = condition.AncienStatutContratSousTraitance < 0 ? null : (EStatutContratSousTraitance)condition.AncienStatutContratSousTraitance;
            NouveauStatut = condition.NouveauStatutContratSousTraitance < 0 ? null : (EStatutContratSousTraitance)condition.NouveauStatutContratSousTraitance;
        }
    }
}
