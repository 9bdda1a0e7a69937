using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

/// <summary>
/// Workflow de contrat de sous traitance
/// </summary>
public class WorkflowContratDeSousTraitance : AbstractWorkflow
{
    /// <summary>
    /// Identifiant cible
    /// </summary>
    public string TargetId { get; set; }
    
    /// <summary>
    /// Contrat de sous traitance
    /// </summary>
    [ForeignKey(nameof(TargetId))]
    public ContratSousTraitance? ContratSousTraitance { get; set; }
    
    public WorkflowContratDeSousTraitance() : base()
    {
        Type = ETypeWorkflow.ContratSousTraitance;
    }
    
    public override WorkflowViewModel GetViewModel(string numBu)
    {
        return new WorkflowViewModel(this, numBu);
    }
}
