using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Etat de la réception (PV de recette) de la commande d'un contrat de sous-traitance
    public enum EStatutReceptionCST
    {
        [Description("Aucune réception")]
        Aucune,
        [Description("Réception complète")]
        Complet
    }
}
