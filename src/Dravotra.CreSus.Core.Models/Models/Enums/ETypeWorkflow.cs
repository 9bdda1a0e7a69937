using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Type de workflow (la demande de documents fournisseur porte deux noms)
    public enum ETypeWorkflow
    {
        [Description("Création fournisseur")]
        Fournisseur,
        [Description("Documents fournisseur")]
        Documents,
        [Description("Documents fournisseur")]
        DemandeFournisseur = Documents,
        [Description("Contrat de sous-traitance")]
        ContratSousTraitance
    }
}
