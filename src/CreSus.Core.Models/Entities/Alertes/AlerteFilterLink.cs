/*
 * Link row tying one alert to a filter made of a supplier type, a family and a sub-family, each
 * stored as a foreign-key id with its navigation property.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Liaison entre les alertes et les filtres
    /// </summary>
    public class AlerteFilterLink : AbstractEntityAchat
    {
        /// <remarks>For EF</remarks>

        public AlerteFilterLink() : base(null, null) { }
        /// <summary>
        /// Copies the four ids as given, with no checks; the navigation properties are not set
        /// here, so the ids alone define the link.
        /// </summary>
        public AlerteFilterLink(string nom, Utilisateur createur, string alerteId, string typeFournisseurId, string familleId, string sousFamilleId) : base(nom, createur)
        {
            AlerteId = alerteId;
            TypeFournisseurId = typeFournisseurId;
            FamilleId = familleId;
            SousFamilleId = sousFamilleId;
        }

        public string AlerteId { get; set; }

        [ForeignKey("AlerteId")]
        public Alerte Alerte { get; set; }

        public string TypeFournisseurId { get; set; }

        [ForeignKey("TypeFournisseurId")]
        public TypeFournisseur TypeFournisseur { get; set; }

        public string FamilleId { get; set; }

        [ForeignKey("FamilleId")]
        public Famille Famille { get; set; }

        public string SousFamilleId { get; set; }

        [ForeignKey("SousFamilleId")]
        public SousFamille SousFamille { get; set; }
    }
}
