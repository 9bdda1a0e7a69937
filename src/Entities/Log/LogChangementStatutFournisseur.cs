/*
 * Log entry for a supplier status moving from Ancien to Nouveau, both required enums, unlike the
 * nullable ones in the matching condition.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class LogChangementStatutFournisseur : AbstractLog
    {
        /// <remarks>For EF</remarks>
        public LogChangementStatutFournisseur() : base() { }

        public EStatutEtablissement Ancien { get; set; }

        public EStatutEtablissement Nouveau { get; set; }
    }
}
