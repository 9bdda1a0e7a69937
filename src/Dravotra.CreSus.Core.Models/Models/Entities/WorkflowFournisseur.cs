using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class WorkflowFournisseur : AbstractWorkflow
{
    // Identifiants des cibles du workflow. En cas de workflow unique documents, c'est l'établissement
    public string TargetId { get; set; }

    // Le l'établissement dont il est question dans le document
    [ForeignKey("TargetId")]
    public Etablissement? Etablissement { get; set; }


    public WorkflowFournisseur()
    {
        Type = ETypeWorkflow.Fournisseur;
    }

    public override WorkflowViewModel GetViewModel(string numBu)
    {
        return new WorkflowViewModel(this, numBu);
    }
}
