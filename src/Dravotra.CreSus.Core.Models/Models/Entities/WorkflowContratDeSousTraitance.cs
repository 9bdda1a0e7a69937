/*
 * Workflow tied to one subcontracting contract, whose key TargetId holds; it overrides
 * GetViewModel, which the base class rejects with NotSupportedException.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class WorkflowContratDeSousTraitance : AbstractWorkflow
{
    public string TargetId { get; set; }

    [ForeignKey("TargetId")]
    public ContratSousTraitance ContratSousTraitance { get; set; }


    public WorkflowContratDeSousTraitance()
    {
        // Type is set here because the parameterless base constructor leaves it null.
        Type = ETypeWorkflow.ContratSousTraitance;
    }


    public override WorkflowViewModel GetViewModel(string numBu)
    {
        return new WorkflowViewModel(this, numBu);
    }
}
