/*
 * Wraps an agency form model as a filter-list entry: the whole AgenceFormModel becomes Value and
 * its Nom becomes DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class AgenceFacturationFilterListData : FilterListData<ContratSousTraitanceFormModel.AgenceFormModel>
{
    public AgenceFacturationFilterListData()
    {
    }

    public AgenceFacturationFilterListData(ContratSousTraitanceFormModel.AgenceFormModel agence)
    {
        Value = agence;
        DisplayName = agence.Nom;
    }
}
