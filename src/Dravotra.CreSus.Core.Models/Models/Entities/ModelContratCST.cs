namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Modèle de contrat client (fichier de publipostage) d'un contrat de sous-traitance
public class ModelContratCST : Entity
{
    public string? Name { get; set; }
    public string? IdDocument { get; set; }
    [ForeignKey(nameof(IdDocument))]
    public DocumentAchat? Document { get; set; }
}
