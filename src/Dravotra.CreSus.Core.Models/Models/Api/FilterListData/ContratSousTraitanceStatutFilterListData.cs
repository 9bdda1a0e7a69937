/*
 * Filter-list entry for one EStatutContratSousTraitance value, keeping the enum as Value and
 * showing the text GetDescription returns for it.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ContratSousTraitanceStatutFilterListData : FilterListData<EStatutContratSousTraitance>
{
    public ContratSousTraitanceStatutFilterListData()
    {
    }

    public ContratSousTraitanceStatutFilterListData(EStatutContratSousTraitance statut)
    {
        Value = statut;
        DisplayName = statut.GetDescription();
    }
}
