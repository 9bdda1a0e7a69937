/*
 * Wraps a PenaliteDeRetard as a filter option, using its Id as the value and its Nom as the
 * displayed label.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class PenaliteRetardFilterListData : FilterListData<string>
{
    public PenaliteRetardFilterListData()
    {
    }

    public PenaliteRetardFilterListData(PenaliteDeRetard penaliteDeRetard)
    {
        Value = penaliteDeRetard.Id;
        DisplayName = penaliteDeRetard.Nom;
    }
}
