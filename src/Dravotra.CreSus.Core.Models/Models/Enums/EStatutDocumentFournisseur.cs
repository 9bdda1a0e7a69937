using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Statut d'un document d'établissement : en cours de validation (workflow) ou validé
    public enum EStatutDocumentFournisseur
    {
        [Description("Validé")]
        Valide,
        [Description("En cours de validation")]
        EnCours
    }
}
