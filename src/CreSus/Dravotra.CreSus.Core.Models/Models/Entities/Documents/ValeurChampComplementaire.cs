/*
 * Holds one value of an additional field for a purchase document, storing the field's id, hashtag
 * and type next to the document link.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities.Documents;

public class ValeurChampComplementaire : Entity
{
    public string? Valeur { get; set; }

    public string? IdChampComplementaireDocument { get; set; }

    public string? Hashtag { get; set; }
    public ETypeChampDocument TypeChamp { get; set; }

    public string? IdDocument { get; set; }
    [ForeignKey(nameof(IdDocument))]
    public DocumentAchat? Document { get; set; }

}
