using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Condition qui sera vrai quand une évaluation de fournisseur est insuffisante
    /// </summary>
    [DisplayName("Evaluation de fournisseur")]
    [Detail("Cette alerte est envoyé quand une évalution de founisseur à soit au moins un contrôle avec une note \"Inacceptable\" ou que le pourcentage général de l'évaluation est inférieur au pourcentage saisie (les contrôles avec la note maximum sont comptés comme 100% et les contrôles avec la note Inacceptable sont comptés comme 0%")]
    public class ConditionEvaluation : AbstractCondition
    {
        /// <remarks>For EF</remarks>
        public ConditionEvaluation() : base()
        {
        }

        /// <summary>
        /// Condition sur les PV aillant un ou des contrôles avec une note inacceptable
        /// </summary>
        public ConditionEvaluation(bool inacceptable, int pourcentage, string nom, Utilisateur createur, string hastagDataJson) : base(nom, createur,hastagDataJson)
        {
            Inacceptable = inacceptable;
            Pourcentage = pourcentage;
        }

        public bool Inacceptable { get; set; }
        public int? Pourcentage { get; set; }

        public override void Builder(ConditionFormData condition)
        {
            Inacceptable = condition.EvaluationInacceptable;
            Pourcentage = condition.PourcentageNiveauEvaluation;
        }
    }
}
