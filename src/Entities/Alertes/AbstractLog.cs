using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class AbstractLog : AbstractEntityAchat
    {
        /// <remarks>For EL</remarks>
        public AbstractLog() : base(null, null)
        {
        }

        /// <summary>
        /// Id de l'objet ayant déclanché le Log (Exemple Id de l'établissement)
        /// </summary>
        public string EntityConcerneId { get; set; }
    }
}
