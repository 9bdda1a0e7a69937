/*
 * Pairs an agency id (Value) with its name (DisplayName) as one filter-list entry.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class AgenceFilterListData : FilterListData<string>
{
    public AgenceFilterListData()
    {
    }

    public AgenceFilterListData(string id, string name)
    {
        Value = id;
        DisplayName = name;
    }
}
