/*
 * Filter-list entry for an Etablissement: Id becomes Value, DisplayName is copied, and the
 * Principal flag is kept as IsPrincipal.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EtablissmentPvRecetteListData : FilterListData<string>
{
    public EtablissmentPvRecetteListData()
    {
    }

    public EtablissmentPvRecetteListData(Etablissement etablissement)
    {
        Value = etablissement.Id;
        DisplayName = etablissement.DisplayName;
        IsPrincipal = etablissement.Principal;
    }

    public bool IsPrincipal { get; set; }
}
