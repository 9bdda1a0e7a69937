/*
 * Flat view of a family, holding its name and its supplier type's name as plain strings.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

public class FamilleViewModel
{
    public string Id { get; set; }
    public string Famille { get; set; }
    public string TypeFournisseur { get; set; }
   
}
