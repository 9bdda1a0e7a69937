using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using ColumnAttribute = BlazorParameter.Commons.Attributes.ColumnAttribute;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Contact
    /// </summary>
    public class Contact : AbstractEntityAchat
    {
        /// <summary>
        /// Prenom
        /// </summary>
        public string Prenom { get; set; }

        /// <summary>
        /// Fonction
        /// </summary>
        public string Fonction { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Téléphone
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// Liste des établissements auxquels le contact est lié
        /// </summary>
    
        [NotMapped]
        public virtual List<ContactEtablissementLink> ContactEtablissementLinks { get; set; } = [];

        /// <summary>
        /// Le contact est il un signataire
        /// </summary>
        public bool Signataire { get; set; }
        public Contact() : base(null, null)
        {
        }

        [NotMapped]
        public string DisplayName { get { return Nom + " " + Prenom; } }
    }
}
