/*
 * Log entry for a supplier evaluation: the unacceptable flag and the overall percentage, stored as
 * a double unlike the condition's integer threshold.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class LogEvaluation : AbstractLog
    {
        /// <remarks>For EF</remarks>
        public LogEvaluation() : base() { }

        public bool Inacceptable { get; set; }
        public double Pourcentage{ get; set; }
    }
}
