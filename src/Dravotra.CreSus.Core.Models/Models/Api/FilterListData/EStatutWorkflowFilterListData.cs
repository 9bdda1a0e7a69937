/*
 * Filter-list entry for an EStatutWorkflow value: the enum itself is Value and GetDescription
 * supplies its DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EStatutWorkflowFilterListData : FilterListData<EStatutWorkflow>
{
    public EStatutWorkflowFilterListData()
    {
    }

    public EStatutWorkflowFilterListData(EStatutWorkflow statut)
    {
        Value = statut;
        DisplayName = statut.GetDescription();
    }
}
