/*
 * Two-value result used to decide contract creation; the amount may be null.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto.ContratSousTraitance;

public class CanCreateContrat
{
    public bool NumActif { get; set; }
    public double? MontantReceptionneCommande { get; set; }

    public CanCreateContrat() { }
}
