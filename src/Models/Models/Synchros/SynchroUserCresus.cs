using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Synchros
{
    public class SynchroUserCreSus
    {
        /// <summary>
        /// Le nom
        /// </summary>
        public string Nom { get; set; }

        /// <summary>
        /// identifiant Unique
        /// </summary>
        public string Identifiant { get; set; }

        /// <summary>
        /// Le prenom
        /// </summary>
        public string Prenom { get; set; }

        /// <summary>
        /// entreprise externe
        /// </summary>
        public string EntrepriseExt {  get; set; }

        /// <summary>
        /// Email de l'utilisateur
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Vrai si l'user est un nouveau roc 
        /// </summary>
        public bool IsNewROC { get; set;}

        /// <summary>
        /// Vrai si l'user est un ancien roc 
        /// </summary>
        public bool IsLegacyROC { get; set; }

        /// <summary>
        /// Liste des roles de l'utilisateur
        /// </summary>
        public List<SynchroRoleAgence> SynchroRoleAgences { get; set; } = new List<SynchroRoleAgence>();

        public string IdAgencePrincipale { get; set; }
    }
}
