using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Contient les propriétés qui partage les classes d'alertes
    /// </summary>
    public abstract class AbstractCondition : AbstractEntityAchat
    {
        public abstract void Builder(ConditionFormData condition);
        public string HastagDataJson { get; set; } = "";

        /// <remarks>For EF</remarks>
        public AbstractCondition() : base(null, null) { }

        /// <summary>
        /// Concton abstrait
        /// </summary>
        /// <param name="nom"></param>
        /// <param name="createur"></param>
        /// <param name="hastagDataJson"></param>
        public AbstractCondition(string nom, Utilisateur createur, string hastagDataJson) : base(nom, createur)
        {
            HastagDataJson = hastagDataJson;
        }
    }
}
