using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Condition qui sera vrai quand il y a un changement dans le workflow
    /// </summary>
    [DisplayName("Workflow")]
    [Detail("Cette alerte est envoyé quand un élément du workflow est modifié")]
    public class ConditionWorkflow : AbstractCondition
    {
        /// <remarks>For EF</remarks>
        public ConditionWorkflow() : base() { }
        public ConditionWorkflow(EConditionWorkflow condition, string nom, Utilisateur createur, string hastagDataJson) : base(nom, createur, hastagDataJson)
        {
            Condition = condition;
        }
        /// <summary>
        /// Condition Particuliere
        /// </summary>
        public EConditionWorkflow Condition { get; set; }

        public override void Builder(ConditionFormData condition)
        {
            Condition = condition.ConditionWorkflow;
        }
    }
    /// <summary>
    /// Condition utilisée pour l'envoi d'alerts liées aux séries de taches.
    /// </summary>
    public class ConditionWorkflowRepetition : AbstractCondition
    {
        public ConditionWorkflowRepetition() : base() { }
        public override void Builder(ConditionFormData condition)
        {
        }
    }
}
