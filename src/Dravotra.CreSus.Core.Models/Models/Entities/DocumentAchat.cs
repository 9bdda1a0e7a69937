/*
 * Describes a stored file by its name and an optional TypeDocument, with its additional field
 * values held in a collection that is kept out of JSON output.
 */
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Fichier déposé dans CreSus (document fournisseur, devis, contrat, modèle)
public class DocumentAchat : Entity
{
    public string? Name { get; set; }
    public string? TypeDocumentId { get; set; }
    [ForeignKey(nameof(TypeDocumentId))]
    public TypeDocument? TypeDocument { get; set; }
    [JsonIgnore]
    public virtual List<ValeurChampComplementaire> ValeurChampComplementaires { get; set; } = new();
}
