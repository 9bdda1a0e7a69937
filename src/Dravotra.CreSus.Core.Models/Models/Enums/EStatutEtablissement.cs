/*
 * EnCours is 0, so an establishment whose Statut is never set counts as still being created.
 */
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Statut d'un établissement fournisseur
    public enum EStatutEtablissement
    {
        [Description("En cours de création")]
        EnCours,
        [Description("Ouvert")]
        Ouvert
    }
}
