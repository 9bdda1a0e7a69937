using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

// Filtre d'une liste de contrats de sous-traitance (contrats ou avenants)
public interface IContratSousTraitanceFilter
{
    public IEnumerable<string> Services { get; set; }
    public IEnumerable<string> IdTdbServices { get; set; }
    public Specification<Entities.ContratSousTraitance> GetSpecification();
}
