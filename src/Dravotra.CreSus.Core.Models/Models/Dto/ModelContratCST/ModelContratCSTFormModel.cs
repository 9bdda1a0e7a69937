/*
 * Carries a contract model's name and mail-merge document for a form, with the data annotations
 * rejecting a missing name or document id.
 */
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class ModelContratCSTFormModel : IValidable
    {
        public string? Id { get; set; }

        [Required(ErrorMessage ="Nom du modèle de contrat manquant")]
        public string Name { get; set; }

        [Required(ErrorMessage ="Fichier publipostage manquant")]
        public string DocId { get; set; }

        public string? DocName { get; set; }

        public ModelContratCSTFormModel()
        {
        }

        /// <summary>
        /// Reads Document.Name, so the entity must arrive with its Document loaded and not null.
        /// </summary>
        public ModelContratCSTFormModel(Entities.ModelContratCST modelContratcst)
        {
            this.Id = modelContratcst.Id;
            this.Name = modelContratcst.Name;
            this.DocId = modelContratcst.IdDocument;
            this.DocName = modelContratcst.Document.Name;
        }


    }
}
