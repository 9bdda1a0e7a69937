/*
 * Base form payload for workflow steps: target id and a refusal comment.
 */
namespace Dravotra.CreSus.Core.Models.Models.FormDatas
{
    public abstract class AWorkflowFormData
    {
        public string Id { get; set; }
        public string CommentaireRefus { get; set; }
    }
}
