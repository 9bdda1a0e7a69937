/*
 * Workflow of type Fournisseur whose TargetId is the key of an Etablissement. GetViewModel builds
 * a new WorkflowViewModel from this workflow and the given numBu.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

public class WorkflowFournisseur : AbstractWorkflow
{
    public string? TargetId { get; set; }

    /// <summary>
    /// Fournisseur
    /// </summary>
    [ForeignKey(nameof(TargetId))]
    public Etablissement? Etablissement { get; set; }

    /// <summary>
    /// Type is set here, so every instance built through this constructor starts as
    /// ETypeWorkflow.Fournisseur.
    /// </summary>
    public WorkflowFournisseur()
    {
        Type = ETypeWorkflow.Fournisseur;
    }

    public override WorkflowViewModel GetViewModel(string numBu)
    {
        return new WorkflowViewModel(this, numBu);
    }
}
