using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Représente un utilisateur utilisant CreSus
    /// </summary>
    public class Utilisateur : AbstractEntityAchat
    {
        /// <summary>
        /// identifiant de connexion
        /// </summary>
        public string? Identifiant { get; set; }
        /// <summary>
        /// Prénom de l'utilisateur
        /// </summary>
        public string? Prenom { get; set; }
        /// <summary>
        /// L'agence de travail
        /// </summary>
        public string? Agence { get; set; }
        
        public string? EntrepriseExtId { get; set; }
        /// <summary>
        /// Email de l'utilisateur
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// Role dans CreSus
        /// </summary>
        public ERoleCreSus Role { get; set; }
        
        /// <summary>
        /// RolePortail dans CreSus
        /// </summary>
        public ERolePortail RolePortail { get; set; }
        
        /// <summary>
        /// Représente le seuil de l'utilisateur
        /// </summary>
        public double? Seuil { get; set; }

        /// <summary>
        /// Représente le service de l'utilisateur
        /// </summary>
        public string? ServiceId { get; set; }

        /// <summary>
        /// Représente les identifiants des tableaux de bord de l'utilisateur, en JSON
        /// </summary>
        public string? TableauDeBordJson { get; set; }

        /// <summary>
        /// Représente le nom complet
        /// </summary>
        [NotMapped]
        public string DisplayName => Nom + " " + Prenom;
        
        /// <summary>
        /// Rôle lié à l'utilisateur
        /// </summary>
        [JsonIgnore]
        public virtual List<Role> Roles { get; set; } = new List<Role>();
        
        /// <summary>
        /// Liaison user - agence
        /// </summary>
        [JsonIgnore]
        public virtual List<UserAgenceLink> UserAgenceLinks { get; set; } = new List<UserAgenceLink>();

        /// <summary>
        /// Constructeur
        /// </summary>
        public Utilisateur() : base(null, null)
        {
        }
    }
}
