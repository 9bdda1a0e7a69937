/*
 * Builds a filter-list entry from a Famille: Id as Value, the result of GetDisplayName or an empty
 * string as DisplayName, and IdTypeFournisseur kept as TypeId.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class FamilleFilterListData : FilterListData<string>
{
    public FamilleFilterListData()
    {
    }

    public FamilleFilterListData(Famille famille)
    {
        Value = famille.Id;
        DisplayName = famille?.GetDisplayName() ?? "";
        TypeId = famille.IdTypeFournisseur;
    }

    public string TypeId { get; set; }
}
