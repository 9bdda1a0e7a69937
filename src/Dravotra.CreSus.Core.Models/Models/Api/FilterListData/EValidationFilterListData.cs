/*
 * Filter-list entry holding an ETypeWorkflow value as Value, with the text from GetDescription as
 * DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EValidationFilterListData : FilterListData<ETypeWorkflow>
{
    public EValidationFilterListData()
    {
    }

    public EValidationFilterListData(ETypeWorkflow typeWorkflow)
    {
        Value = typeWorkflow;
        DisplayName = typeWorkflow.GetDescription();
    }
}
