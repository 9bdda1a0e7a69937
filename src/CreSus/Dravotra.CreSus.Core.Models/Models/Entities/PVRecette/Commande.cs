/*
 * Purchase order entity whose Numero is unique through a database index, with its total amount,
 * full-reception date and a manual-balance flag.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

[Index(nameof(Numero), IsUnique = true)]
public class Commande : Entity
{
  public DateTime? DateReceptionTotal { get; set; }

  public string? Numero { get; set; }
  public double MontantTotal { get; set; }

  [JsonIgnore]
  
  public virtual List<ContratSousTraitance> ContratSousTraitances { get; set; } = new();

  [JsonIgnore]
  public virtual List<PvRecetteCommandeLink> PvRecetteCommandeLinks { get; set; } = new();

  public string? IdContratSousTraitancePrincipal { get; set; }

  public bool SoldeManuel { get; set; }

  /// <summary>
  /// NotMapped keeps this navigation out of the Entity Framework model, so
  /// IdContratSousTraitancePrincipal is stored as a plain column and this property is not loaded
  /// with it.
  /// </summary>
  [NotMapped]
  [ForeignKey(nameof(IdContratSousTraitancePrincipal))]
  public ContratSousTraitance? ContratSousTraitance { get; set; }
}
