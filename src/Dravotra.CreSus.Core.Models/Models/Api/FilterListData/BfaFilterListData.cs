/*
 * Filter-list entry for a boolean flag, displayed as "Oui" when true and "Non" when false.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class BfaFilterListData : FilterListData<bool>
{
    public BfaFilterListData()
    {
    }

    public BfaFilterListData(bool hasBfa)
    {
        Value = hasBfa;
        DisplayName = hasBfa ? "Oui" : "Non";
    }
}
