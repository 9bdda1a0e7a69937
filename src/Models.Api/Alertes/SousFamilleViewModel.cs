/*
 * Flat view of a sub-family, holding its own name, its family's name and its supplier type's name
 * as strings.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

public class SousFamilleViewModel
{
    public string Id { get; set; }
    public string SousFamille { get; set; }
    public string Famille { get; set; }
    public string TypeFournisseur { get; set; }
}
