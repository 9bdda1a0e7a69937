/*
 * Represents one priced line of a contract, either blank for a new row or copied from a Poste
 * entity.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class PosteFormModel
{
    /// <summary>
    /// Each new instance gets a fresh GUID string, which the copy constructor replaces with the
    /// entity id.
    /// </summary>
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Descriptif { get; set; }
    public double? PrixUnitaire { get; set; } = 0;
    public double? Quantite { get; set; } = 0;
    public UniteFormData Unite { get; set; } = new();
    public string UniteName => Unite.Name;
    /// <summary>
    /// A null quantity or price counts as 0: Quantite 3 with a null PrixUnitaire gives 0, while
    /// Quantite 3 with PrixUnitaire 12.5 gives 37.5.
    /// </summary>
    public double TotalHt => (Quantite ?? 0) * (PrixUnitaire ?? 0);
    public int PosteIndex { get; set; }

    public PosteFormModel()
    {
        
    }

    public PosteFormModel(Poste poste)
    {
        Id = poste.Id;
        Descriptif = poste.Nom;
        // A missing entity index becomes 0.
        PosteIndex = poste.PosteIndex ?? default;
        PrixUnitaire = poste.PrixUnitaire;
        Quantite = poste.Quantite;
        Unite = new UniteFormData() {Id = poste.Unite?.Id, Name = poste.Unite?.Nom};
    }

    public class UniteFormData
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
