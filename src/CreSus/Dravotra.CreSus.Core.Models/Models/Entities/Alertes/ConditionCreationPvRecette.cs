/*
 * Alert condition raised when an acceptance report is created. Its Builder override does nothing
 * with the given ConditionFormData, so the condition takes no settings.
 */
using System.ComponentModel;
using Dravotra.CreSus.Core.Models.Models.Api.Alertes;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Alertes;

[DisplayName("Création d'un PV de recette")]
[Detail("Cette alerte est envoyé quand un pv de recette est créé")]
public class ConditionCreationPvRecette : AbstractCondition
{
    public override void Builder(ConditionFormData condition)
    {
    }
}
