/*
 * Turns a FormeSociale entity into a filter-list entry, with its Id as Value and its Nom as
 * DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class FormeSocialeFilterListData : FilterListData<string>
{
    public FormeSocialeFilterListData()
    {
    }

    public FormeSocialeFilterListData(FormeSociale formeSociale)
    {
        Value = formeSociale.Id;
        DisplayName = formeSociale.Nom;
    }
}
