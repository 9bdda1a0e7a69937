/*
 * Lists the validation steps of workflows: two supplier levels, one document level and two
 * contract levels.
 */
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Etape de validation d'un workflow (la validation des documents porte deux noms)
    public enum EWorkflowValidation
    {
        [Description("Fournisseur niveau 1")]
        Fournisseur_niveau1,
        [Description("Fournisseur niveau 2")]
        Fournisseur_niveau2,
        [Description("Document niveau 1")]
        Document_niveau1,
        /// <summary>
        /// Document is an alias with value 2, the same as Document_niveau1, so
        /// ContratSousTraitance_niveau1 still follows as 3.
        /// </summary>
        [Description("Document niveau 1")]
        Document = Document_niveau1,
        [Description("Contrat de sous-traitance niveau 1")]
        ContratSousTraitance_niveau1,
        [Description("Contrat de sous-traitance niveau 2")]
        ContratSousTraitance_niveau2
    }
}
