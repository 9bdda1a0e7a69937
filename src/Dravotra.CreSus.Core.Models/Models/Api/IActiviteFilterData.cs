/*
 * Declares the six id lists a supplier filter exposes: three for the principal activity (type,
 * famille, sous-famille) and three for the secondary ones.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api
{
    // Filtre sur les domaines d'activité principal et secondaires d'un fournisseur
    public interface IActiviteFilterData
    {
        public IEnumerable<string> TypeFournisseurPrincipales { get; set; }
        public IEnumerable<string> FamillePrincipales { get; set; }
        public IEnumerable<string> SousFamillePrincipales { get; set; }
        public IEnumerable<string> TypeFournisseurSecondaires { get; set; }
        public IEnumerable<string> FamilleSecondaires { get; set; }
        public IEnumerable<string> SousFamilleSecondaires { get; set; }
    }
}
