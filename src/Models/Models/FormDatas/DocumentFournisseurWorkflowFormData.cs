/*
 * Workflow form payload carrying a list of supplier document forms, starting empty rather than
 * null.
 */
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;

namespace Dravotra.CreSus.Core.Models.Models.FormDatas
{
    public class DocumentFournisseurWorkflowFormData : AWorkflowFormData
    {
        public List<DocumentFournisseurFormModel> Documents { get; set; } = new();
    }
}
