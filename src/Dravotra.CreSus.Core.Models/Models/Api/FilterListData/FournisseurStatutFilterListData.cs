/*
 * Filter-list entry for an EStatutEtablissement value, shaped like
 * EtablissementStatutFilterListData: enum as Value, GetDescription text as DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class FournisseurStatutFilterListData : FilterListData<EStatutEtablissement>
{
    public FournisseurStatutFilterListData()
    {
    }

    public FournisseurStatutFilterListData(EStatutEtablissement statut)
    {
        Value = statut;
        DisplayName = statut.GetDescription();
    }
}
