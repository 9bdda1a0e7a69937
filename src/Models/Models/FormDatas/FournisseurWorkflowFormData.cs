/*
 * Supplier workflow payload that adds nothing to the base id and refusal comment.
 */
namespace Dravotra.CreSus.Core.Models.Models.FormDatas
{
    public class FournisseurWorkflowFormData : AWorkflowFormData
    {
    }
}
