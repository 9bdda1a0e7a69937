/*
 * Filter-list entry for an EStatutEtablissement value; Value keeps the enum and DisplayName is the
 * text its GetDescription call returns.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EtablissementStatutFilterListData : FilterListData<EStatutEtablissement>
{
    public EtablissementStatutFilterListData()
    {
    }

    public EtablissementStatutFilterListData(EStatutEtablissement statut)
    {
        Value = statut;
        DisplayName = statut.GetDescription();
    }
}
