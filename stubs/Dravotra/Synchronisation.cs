// Stand-in de la bibliothèque Dravotra.Synchronisation.Abstractions de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models (projections sur les liens tableau de bord / service / agence).

namespace Dravotra.Synchronisation.Abstractions.Models.Entities
{
    /// <summary>Lien synchronisé entre un tableau de bord, son service et son agence.</summary>
    public class TdbServiceAgenceEntity
    {
        public string IdTdb { get; set; } = string.Empty;
        public string NameTdb { get; set; } = string.Empty;
        public string CodeTdb { get; set; } = string.Empty;
        public string IdService { get; set; } = string.Empty;
        public string IdAgence { get; set; } = string.Empty;
        public string IdentifiantAgence { get; set; } = string.Empty;
    }
}
