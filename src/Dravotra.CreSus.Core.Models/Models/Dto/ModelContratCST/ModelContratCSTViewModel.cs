/*
 * Gives a contract model's id, name and document name for display, copied from the entity.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class ModelContratCSTViewModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DocName { get; set; }

        public ModelContratCSTViewModel()
        {
        }
        /// <summary>
        /// Reads Document.Name, so the Document must be loaded first.
        /// </summary>
        public ModelContratCSTViewModel(Entities.ModelContratCST modelContratcst)
        {
            this.Id = modelContratcst.Id;
            this.Name = modelContratcst.Name;
            this.DocName = modelContratcst.Document.Name;
        }
    }
}
