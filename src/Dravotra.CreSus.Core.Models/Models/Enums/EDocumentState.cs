namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Etat des documents : à jour, dépassé, absent
    public enum EDocumentState
    {
        UpToDate,
        Partial,
        AllMissing
    }
}
