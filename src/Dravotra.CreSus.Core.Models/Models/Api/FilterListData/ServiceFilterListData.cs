/*
 * Turns a ServiceReadData record into a filter-list entry, using its Id as Value and Name as
 * DisplayName.
 */
using Dravotra.Communs.Models.Dto.Services;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ServiceFilterListData : FilterListData<string>
{
    public ServiceFilterListData()
    {
    }

    public ServiceFilterListData(ServiceReadData data)
    {
        Value = data.Id;
        DisplayName = data.Name;
    }
}
