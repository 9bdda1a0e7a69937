using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Liaison entre les alertes et les utilisateurs (Utile uniquement pour les alertes du type interne)
    /// </summary>
    public class AlerteUserLink : AbstractEntityAchat
    {
        /// <remarks>For EF</remarks>
        public AlerteUserLink() : base(null, null)
        {
        }

        public AlerteUserLink(string nom, Utilisateur createur, string alerteId, string utilisateurId) : base(nom, createur)
        {
            AlerteId = alerteId;
            UtilisateurId = utilisateurId;
        }

        public string AlerteId { get; set; }

        [ForeignKey("AlerteId")]
        public Alerte Alerte { get; set; }

        public string UtilisateurId { get; set; }

        [ForeignKey("UtilisateurId")]
        public Utilisateur Utilisateur { get; set; }
    }
}
