/*
 * Turns a ConditionPaiement entity into a filter-list entry whose Value is the condition's Id and
 * whose DisplayName is its Nom.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ConditionPaiementEtablissementFilterListData : FilterListData<string>
{
    public ConditionPaiementEtablissementFilterListData()
    {
    }

    public ConditionPaiementEtablissementFilterListData(ConditionPaiement condition)
    {
        Value = condition.Id;
        DisplayName = condition.Nom;
    }
}
