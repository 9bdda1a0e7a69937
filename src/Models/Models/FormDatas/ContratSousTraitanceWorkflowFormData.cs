/*
 * Workflow form payload for a subcontracting contract, with the generated contract id and a form
 * model created empty up front.
 */
using Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

namespace Dravotra.CreSus.Core.Models.Models.FormDatas
{
    public class ContratSousTraitanceWorkflowFormData : AWorkflowFormData
    {
        public string IdContratGenere { get; set; }
        public ContratSousTraitanceFormModel ContratSousTraitanceFormModel { get; set; } = new();
    }
}
