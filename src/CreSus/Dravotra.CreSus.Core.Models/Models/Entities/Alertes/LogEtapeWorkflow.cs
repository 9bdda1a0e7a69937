/*
 * Stores the step number and status reached by the workflow that WorkflowId identifies.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Microsoft.EntityFrameworkCore;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Alertes;

public class LogEtapeWorkflow : Entity
{
    public string? WorkflowId { get; set; }

    public int Etape { get; set; }
    public EStatutWorkflow Statut { get; set; }
}
