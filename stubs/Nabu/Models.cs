// Stand-in de la bibliothèque Nabu (Nabu.Data.Models) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : seuls les membres appelés sont présents.

namespace Nabu.Data.Models
{
    /// <summary>Contrat minimal d'une entité persistée : un identifiant texte.</summary>
    public interface IEntity
    {
        string Id { get; set; }
    }

    /// <summary>Entité de base : identifiant (Guid texte par défaut) et date de création (UTC).</summary>
    public abstract class Entity : IEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public DateTime Creation { get; set; } = DateTime.UtcNow;
    }
}
