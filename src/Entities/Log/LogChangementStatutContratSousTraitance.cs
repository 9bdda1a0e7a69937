/*
 * Log entry recording a subcontracting contract's status change, with old and new statuses stored
 * as non-nullable enums plus the concerned entity id from AbstractLog.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class LogChangementStatutContratSousTraitance : AbstractLog
    {
        /// <remarks>For EF</remarks>
        public LogChangementStatutContratSousTraitance() : base() { }

        public EStatutContratSousTraitance Ancien { get; set; }

        public EStatutContratSousTraitance Nouveau { get; set; }
    }
}
