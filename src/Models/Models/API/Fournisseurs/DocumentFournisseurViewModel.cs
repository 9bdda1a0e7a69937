/*
 * Describes one supplier document by id, with its load and validity dates held as strings.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;

public class DocumentFournisseurViewModel
{
    public string Id { get; set; } = null!;

    public string Document { get; set; } = null!;

    public string DateChargement { get; set; } = null!;

    public string DateValidite { get; set; } = null!;
}
