namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Origine d'une demande de documents envoyée à un fournisseur
    public enum ETypeDemandeDocument
    {
        Inconnu,
        Manuelle,
        Alerte
    }
}
