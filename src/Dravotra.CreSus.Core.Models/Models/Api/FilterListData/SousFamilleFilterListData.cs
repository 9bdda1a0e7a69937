/*
 * Builds a filter-list entry from a SousFamille: Id as Value, the result of GetDisplayName or an
 * empty string as DisplayName, and FamilleId stored as IdFamille.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class SousFamilleFilterListData : FilterListData<string>
{
    public SousFamilleFilterListData()
    {
    }

    public SousFamilleFilterListData(SousFamille sousFamille)
    {
        Value = sousFamille.Id;
        DisplayName = sousFamille?.GetDisplayName() ?? "";
        IdFamille = sousFamille.FamilleId;
    }

    public string IdFamille { get; set; }
}
