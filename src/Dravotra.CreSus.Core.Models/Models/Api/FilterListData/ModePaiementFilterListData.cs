/*
 * Builds a filter-list entry from a ModeDePaiement, taking its Id as Value and its Nom as
 * DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ModePaiementFilterListData : FilterListData<string>
{
    public ModePaiementFilterListData()
    {
    }

    public ModePaiementFilterListData(ModeDePaiement modeDePaiement)
    {
        Value = modeDePaiement.Id;
        DisplayName = modeDePaiement.Nom;
    }
}
