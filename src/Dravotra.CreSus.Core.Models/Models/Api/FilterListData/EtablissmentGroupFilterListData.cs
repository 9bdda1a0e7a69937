/*
 * Filter-list entry for an Etablissement, with the establishment's Id as Value and its DisplayName
 * carried over unchanged.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class EtablissmentGroupFilterListData : FilterListData<string>
{
    public EtablissmentGroupFilterListData()
    {
    }

    public EtablissmentGroupFilterListData(Etablissement etablissement)
    {
        Value = etablissement.Id;
        DisplayName = etablissement.DisplayName;
    }
}
