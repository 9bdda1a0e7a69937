/*
 * Entity linking a ContratSousTraitance to a PvRecetteCommande_legacy through the string foreign
 * keys CSTId and CommandeId, each paired with its navigation property.
 */
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Nabu.Data.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class CSTCommandeLink_legacy : Entity
    {
        public string CSTId { get; set; }
        [ForeignKey("CSTId")]
        public ContratSousTraitance CST { get; set; }

        public string CommandeId { get; set; }

        [ForeignKey("CommandeId")]
        public PvRecetteCommande_legacy CommandeLegacy { get; set; }
    }
}
