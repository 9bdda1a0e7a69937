/*
 * Flat view data for a billing address: id, name, two address lines, city and postal code.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api;

public class AdresseDeFacturationViewData
{
    public string Id { get; set; }
    public string Nom   { get; set; }
    public string Adresse1   { get; set; }
    public string Adresse2   { get; set; }
    public string Ville   { get; set; }
    public string CodePostal { get; set; }
}
