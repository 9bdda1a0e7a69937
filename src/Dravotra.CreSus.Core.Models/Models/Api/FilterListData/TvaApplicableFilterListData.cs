/*
 * Turns a TvaApplicable entity into a filter-list entry with its Id as Value and Nom as
 * DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TvaApplicableFilterListData : FilterListData<string>
{
    public TvaApplicableFilterListData()
    {
    }

    public TvaApplicableFilterListData(TvaApplicable tva)
    {
        Value = tva.Id;
        DisplayName = tva.Nom;
    }
}
