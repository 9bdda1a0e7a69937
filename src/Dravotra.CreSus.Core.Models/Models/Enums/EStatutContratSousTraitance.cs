/*
 * Contract statuses, each with a French label in Description; Broullion is 0, so an unset Statut
 * reads as a draft.
 */
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Statut d'un contrat de sous-traitance
    public enum EStatutContratSousTraitance
    {
        [Description("Brouillon")]
        Broullion,
        [Description("A valider")]
        Avalider,
        [Description("Validé")]
        Valide,
        [Description("Refusé")]
        Refuse,
        [Description("Archivé")]
        Archive
    }
}
