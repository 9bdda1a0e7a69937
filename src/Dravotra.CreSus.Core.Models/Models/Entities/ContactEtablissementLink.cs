/*
 * Links one contact to one establishment by storing both ids, with navigation properties for each
 * side. The Deleted flag marks a link as removed while keeping the row.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Lien entre un contact et un établissement
    /// </summary>
    public class ContactEtablissementLink : AbstractEntityAchat
    {
        public ContactEtablissementLink() : base(null, null) { }

        /// <summary>
        /// Only the two ids are set here, so the Contact and Etablissement navigation properties
        /// stay null until loaded.
        /// </summary>
        public ContactEtablissementLink(string nom, Utilisateur createur, string contactid, string etablissementId) : base(nom, createur)
        {
            ContactId = contactid;
            EtablissementId = etablissementId;
        }

        public bool Deleted { get; set; } = false;

        /// <summary>
        ///l'id du  de Contact
        /// </summary>
        public string ContactId { get; set; }

        [ForeignKey("ContactId")]
        public Contact Contact { get; set; }

        /// <summary>
        /// l'Id de l'Etablissement concernée
        /// </summary>
        public string EtablissementId { get; set; }

        [ForeignKey("EtablissementId")]
        public Etablissement Etablissement { get; set; }

        public bool ContactDocument { get; set; } = false;
    }
}
