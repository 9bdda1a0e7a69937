/*
 * Joins a PvRecette to a Commande and carries the amount of that order counted in that report.
 * Alert hashtags read Commande.Numero through it.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

public class PvRecetteCommandeLink : Entity
{

    public string? CommandeId { get; set; }
    [ForeignKey(nameof(CommandeId))]
    public Commande? Commande { get; set; }

    public string? PvRecetteId { get; set; }
    [ForeignKey(nameof(PvRecetteId))]
    public PvRecette? PvRecette { get; set; }

    public double Montant { get; set; }


}
