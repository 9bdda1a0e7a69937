/*
 * Workflow of type Documents whose TargetId is the key of an Etablissement. GetViewModel wraps
 * this workflow and the given numBu in a new WorkflowViewModel on each call.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

public class WorkflowDocument : AbstractWorkflow
{
    public string? TargetId { get; set; }

    /// <summary>
    /// Document
    /// </summary>
    [ForeignKey(nameof(TargetId))]
    public Etablissement? Etablissement { get; set; }

    /// <summary>
    /// Type is set here, so every instance built through this constructor starts as
    /// ETypeWorkflow.Documents.
    /// </summary>
    public WorkflowDocument()
    {
        Type = ETypeWorkflow.Documents;
    }

    public override WorkflowViewModel GetViewModel(string numBu)
    {
        return new WorkflowViewModel(this, numBu);
    }
}
