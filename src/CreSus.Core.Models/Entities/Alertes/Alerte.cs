using Dravotra.CreSus.Core.Models.Models.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class Alerte : AbstractEntityAchat
    {
        /// <remarks>For EF</remarks>
        public Alerte() : base(null, null) { }

        /// <summary>
        /// Id de la condition ayant déclanché l'alerte
        /// </summary>
        public string ConditionId { get; set; }

        [ForeignKey("ConditionId")]
        public AbstractCondition Condition { get; set; }

        /// <summary>
        /// Frequence en minute
        /// </summary>
        public int Frequence { get; set; }

        /// <summary>
        /// Objet de l'alerte
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Message de l'alerte
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Destinataire du mail
        /// </summary>
        public EAlerteTypeSender TypeSender { get; set; }
        
        /// <summary>
        /// Filtre des autres Destinataire du mail
        /// </summary>
        public string OtherDestinataireJson { get; set; }

        /// <summary>
        /// Filtres des destinataires par agence
        /// </summary>
        public string AgenceDestinataireJson { get; set; }

        /// <summary>
        /// Envoi à tout les types de fournisseurs
        /// </summary>
        public bool AllTypeFournisseur { get; set; }

        /// <summary>
        /// Envoi à tout les utilisateur 
        /// </summary>
        public bool AllUser { get; set; }

        /// <summary>
        /// Date du dernier envoi de l'alerte
        /// </summary>
        public DateTime DernierEnvoi { get; set; }

        /// <summary>
        /// Rôles destinataires 
        /// </summary>
        public string RoleJson { get; set; }

        /// <summary>
        /// Vrai si l'alerte est à destination des contacts du fournisseur
        /// </summary>
        public bool ContactFournisseur { get; set; }

        /// <summary>
        /// Filtre des agences de l'alerte
        /// </summary>
        public string AgencesFilter { get; set; }

        [JsonIgnore]
        public virtual List<AlerteFilterLink> AlerteFilterLinks { get; set; } = new();

        [JsonIgnore]
        public virtual List<AlerteUserLink> AlerteUserLinks { get; set; } = new();

        public string AlerteMereId { get; set; }

        [ForeignKey("AlerteMereId")]
        public Alerte AlerteMere { get; set; }

        [JsonIgnore]
        public virtual List<Alerte> AlerteFilles { get; set; } = new();

        // indique si l'utilisateur peut editer l'alerte
        public bool Editable { get; set; } = true;
    }
}
