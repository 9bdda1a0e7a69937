using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Demande de documents envoyée à un fournisseur, à la main ou par une alerte
public class DemandeDocumentFournisseur : AbstractEntityAchat
{
    public ETypeDemandeDocument TypeDemandeDocument { get; set; }
    // Nom de l'alerte à l'origine de la demande
    public string? AlerteOrigin { get; set; }

    public DemandeDocumentFournisseur() : base(null, null) { }
}
