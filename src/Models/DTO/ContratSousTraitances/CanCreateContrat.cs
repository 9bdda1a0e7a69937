/*
 * Carries a flag and an optional received order amount.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto.ContratSousTraitances
{
    public class CanCreateContrat
    {
        public bool NumActif {  get; set; }
        public double? MontantReceptionneCommande { get; set; }
    }
}
