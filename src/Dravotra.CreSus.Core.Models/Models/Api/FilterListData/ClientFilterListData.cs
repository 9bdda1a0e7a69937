/*
 * Builds a filter-list entry from a Client, keeping its Id as Value and its Nom as DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ClientFilterListData : FilterListData<string>
{
    public ClientFilterListData()
    {
    }

    public ClientFilterListData(Client client)
    {
        Value = client.Id;
        DisplayName = client.Nom!;
    }
}
