/*
 * Holds one priced line of a subcontracting contract, linked by id to its unit and its parent
 * contract.
 */
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Ligne (poste) d'un contrat de sous-traitance ; Nom est son descriptif
public class Poste : AbstractEntityAchat
{
    public int? PosteIndex { get; set; }
    public double? PrixUnitaire { get; set; }
    public double? Quantite { get; set; }
    /// <summary>
    /// Total is computed on each read and never stored; it is null if either factor is null, e.g.
    /// 12.5 × 4 gives 50.
    /// </summary>
    [NotMapped]
    public double? Total => PrixUnitaire * Quantite;
    public string? UniteId { get; set; }
    [ForeignKey(nameof(UniteId))]
    public Unite? Unite { get; set; }
    public string? ContratSousTraitanceId { get; set; }
    /// <summary>
    /// JSON output of a line carries only ContratSousTraitanceId, not the contract object.
    /// </summary>
    [JsonIgnore]
    [ForeignKey(nameof(ContratSousTraitanceId))]
    public ContratSousTraitance? ContratSousTraitance { get; set; }

    public Poste() : base(null, null) { }
}
