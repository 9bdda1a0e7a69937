using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Archivage des documents
    /// </summary>
    public class ArchivageDocument : AbstractEntityAchat
    {
        public ArchivageDocument() : base(null, null)
        {
        }

        /// <summary>
        /// id du document concerné
        /// </summary>   
        public string DocumentId { get; set; }

        [ForeignKey("DocumentId")]
        public DocumentAchat Document { get; set; }

        /// <summary>
        /// Référence du fournisseur du document
        /// </summary>
        public string EtablissementId { get; set; }

        [ForeignKey("EtablissementId")]
        public Etablissement Etablissement { get; set; }

        /// <summary>
        /// Date de Chargement
        /// </summary>
        public DateTime? Chargement { get; set; }

        /// <summary>
        /// Date de validité
        /// </summary>
        public DateTime? Validite { get; set; }
    }
}
