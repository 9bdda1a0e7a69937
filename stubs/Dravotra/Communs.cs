// Stand-in de la bibliothèque Dravotra.Communs.Models de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models (DTO tableaux de bord et services).

namespace Dravotra.Communs.Models.Dto.TableauxDeBord
{
    /// <summary>
    /// Type d'activation d'un tableau de bord pour un utilisateur. La bibliothèque cliente ne s'en sert que
    /// comme type de propriété et ne nomme aucune valeur : aucune n'est déclarée ici.
    /// </summary>
    public enum ETdbActivationType
    {
    }
}

namespace Dravotra.Communs.Models.Dto.Services
{
    /// <summary>Service (lecture) : identifiant et nom.</summary>
    public class ServiceReadData
    {
        public string Id { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
