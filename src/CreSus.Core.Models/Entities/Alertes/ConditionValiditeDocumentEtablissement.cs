using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Condition qui sera vrai quand la validité d'un document est depassé ou si elle arrive à échéance
    /// </summary>
    [DisplayName("Validité de document fournisseur")]
    [Detail("Cette alerte est envoyé quand la date de validité d'un document de fournisseur est soit dépassé ou arrive à échéance dans X jours")]
    public class ConditionValiditeDocumentEtablissement : AbstractConditionDateEcheance
    {
        /// <remarks>For EF</remarks>
        public ConditionValiditeDocumentEtablissement() : base() { }

        public ConditionValiditeDocumentEtablissement(int echance, bool depasse, string nom, Utilisateur createur, string hastagDataJson) : base(echance, depasse,nom,createur,hastagDataJson)
        {
        }

        public override void Builder(ConditionFormData condition)
        {
            Echance = condition.JoursEcheanceValiditeDocumentFournisseure;
            Depasse = condition.DepasseValiditeDocumentFournisseure;
        }
    }
}
