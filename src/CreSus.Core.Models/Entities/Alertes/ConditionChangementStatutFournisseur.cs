/*
 * Alert condition matching a supplier status change from an old to a new establishment status,
 * either side nullable; Builder fills both from the alert form data, where a negative code yields
 * null.
 */
using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Condition qui sera vrai quand le fournisseur change de statut
    /// </summary>
    [DisplayName("Chagement de statut Fournisseur")]
    [Detail("Cette alerte est envoyé quand le fournisseur change du statut X à Y")]

    public class ConditionChangementStatutFournisseur : AbstractCondition

    {
        /// <remarks>For EF</remarks>
        public ConditionChangementStatutFournisseur() : base() { }

        /// <summary>
        /// The old status comes first, then the new one, before the name, creator and hashtag JSON
        /// that go to the base.
        /// </summary>
        public ConditionChangementStatutFournisseur(EStatutEtablissement? ancientStatut, EStatutEtablissement? nouveauStatut, string nom, Utilisateur createur, string hastagDataJson) : base(nom, createur,hastagDataJson)
        {
            AncientStatut = ancientStatut;
            NouveauStatut = nouveauStatut;
        }

        /// <summary>
        /// Nouveau statut du fournisseur 
        /// </summary>
        public EStatutEtablissement? NouveauStatut { get; set; }

        /// <summary>
        /// Ancien Statut du founisseur
        /// </summary>
        public EStatutEtablissement? AncientStatut { get; set; }

        public override void Builder(ConditionFormData condition)
        {
            // Any negative form value becomes null, e.g. -1 gives null and 2 gives the enum member
            // with value 2; non-negative values are cast straight to the enum.
            AncientStatut = condition.AncienStatutEtablissement < 0 ? null : (EStatutEtablissement)condition.AncienStatutEtablissement;
            NouveauStatut = condition.NouveauStatutEtablissement < 0 ? null : (EStatutEtablissement)condition.NouveauStatutEtablissement;
        }
    }
}
