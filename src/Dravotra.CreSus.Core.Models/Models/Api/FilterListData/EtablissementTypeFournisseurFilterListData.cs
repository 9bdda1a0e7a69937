/*
 * Builds a filter-list entry from a TypeFournisseur: its Id becomes Value, and the result of
 * GetDisplayName, or an empty string, becomes DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EtablissementTypeFournisseurFilterListData : FilterListData<string>
{
    public EtablissementTypeFournisseurFilterListData()
    {
    }

    public EtablissementTypeFournisseurFilterListData(TypeFournisseur type)
    {
        Value = type.Id;
        DisplayName = type?.GetDisplayName() ?? "";
    }
}
