/*
 * Builds a filter-list entry from a TypeFournisseur, with Id as Value and the result of
 * GetDisplayName, or an empty string, as DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TypeFournisseurFilterListData : FilterListData<string>
{
    public TypeFournisseurFilterListData()
    {
    }

    public TypeFournisseurFilterListData(TypeFournisseur type)
    {
        Value = type.Id;
        DisplayName = type?.GetDisplayName() ?? "";
    }
}
