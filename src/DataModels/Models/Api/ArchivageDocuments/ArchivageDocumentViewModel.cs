using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;


namespace Dravotra.CreSus.Core.Models.Models.Api.ArchivageDocuments
{
    /// <summary>
    /// Classe de données des documents d'un client archivés
    /// </summary>
    public class ArchivageDocumentViewModel : ISelectMapper<ArchivageDocument, ArchivageDocumentViewModel>
    {
        /// <summary>
        /// Id du type de document
        /// </summary>
        public string DocumentTypeId { get; set; }

        /// <summary>
        /// Nom du type de document
        /// </summary>
        public string DocumentTypeName { get; set; }

        /// <summary>
        /// Id du document
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// Nom du document
        /// </summary>
        public string DocumentName { get; set; }

        /// <summary>
        /// Date de chargement
        /// </summary>
        public DateTime? DateChargement { get; set; }

        /// <summary>
        /// Date de validité
        /// </summary>
        public DateTime? DateValidite { get; set; }

        /// <summary>
        /// Nom de créateur
        /// </summary>
        public string Createur { get; set; }


        [JsonIgnore, IgnoreDataMember]
        public Expression<Func<ArchivageDocument, ArchivageDocumentViewModel>> Mapper
        {
            get
            {
                return a => new ArchivageDocumentViewModel()
                {
                    DocumentTypeId = a.Document.TypeDocumentId,
                    DocumentTypeName = a.Document.TypeDocument.Nom,
                    DocumentId = a.DocumentId,
                    DocumentName = a.Document.Name,
                    DateChargement = a.Chargement,
                    DateValidite = a.Validite,
                    Createur = a.Createur.DisplayName
                };

            }
        }
    }
}
