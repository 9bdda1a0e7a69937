/*
 * Form data for an activity: its Id and the chosen sub-family ids, which start as an empty list
 * rather than null.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.ActiviteSecondaireApi;

public class ActiviteSecondaireFormModel
{
    public string? Id { get; set; }
	public IEnumerable<string> SousFamilleIds { get; set; } = new List<string>();
}
