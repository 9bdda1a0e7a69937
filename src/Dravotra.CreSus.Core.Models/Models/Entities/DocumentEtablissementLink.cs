/*
 * Ties one DocumentAchat to one Etablissement and records when it was loaded, until when it is
 * valid, and whether it is validated or still being validated; Statut defaults to Valide, value 0.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Document d'un établissement, avec ses dates de chargement et de validité
public class DocumentEtablissementLink : AbstractEntityAchat
{
    public string? EtablissementId { get; set; }
    [ForeignKey(nameof(EtablissementId))]
    public Etablissement? Etablissement { get; set; }
    public string? DocumentId { get; set; }
    [ForeignKey(nameof(DocumentId))]
    public DocumentAchat? Document { get; set; }
    public DateTime? Chargement { get; set; }
    public DateTime? Validite { get; set; }
    public EStatutDocumentFournisseur Statut { get; set; }

    public DocumentEtablissementLink() : base(null, null) { }
}
