/*
 * Same mapping as TypeFournisseurFilterListData: a TypeFournisseur's Id becomes Value, and
 * GetDisplayName, falling back to an empty string, becomes DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TypeFournisseurPvRecetteListData : FilterListData<string>
{
    public TypeFournisseurPvRecetteListData()
    {
    }

    public TypeFournisseurPvRecetteListData(TypeFournisseur type)
    {
        Value = type.Id;
        DisplayName = type?.GetDisplayName() ?? "";
    }
}
