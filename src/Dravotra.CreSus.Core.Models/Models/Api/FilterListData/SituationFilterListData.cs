/*
 * Builds a filter-list entry from a Situation entity, with its Id as Value and Nom as DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class SituationFilterListData : FilterListData<string>
{
    public SituationFilterListData()
    {
    }

    public SituationFilterListData(Situation situation)
    {
        Value = situation.Id;
        DisplayName = situation.Nom;
    }
}
