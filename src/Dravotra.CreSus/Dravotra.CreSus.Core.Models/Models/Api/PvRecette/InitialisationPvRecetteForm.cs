/*
 * Builds the form that starts a PV recette from one or more orders, each turned into a
 * CommandePvRecette. The form can come from a subcontracting contract and one order, from an
 * existing PV recette with its per-order amounts, or from an earlier form refreshed against newly
 * loaded orders. Validation runs through three computed bool? properties marked Required. Each
 * returns null when its rule fails, so the attribute reports its message, and true otherwise. The
 * format and total-amount checks are skipped whenever IdContratSousTraitance is set.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette;

public class InitialisationPvRecetteForm : IValidable
{
    public ETypePVRecette TypePV { get; set; }
    public string IdFournisseur { get; set; }
    public string IdPvRecette { get; set; }
    public string IdContratSousTraitance { get; set; }

    [RequiredSubObject]
    public List<CommandePvRecette> Commandes { get; set; } = [];

    [Required(ErrorMessage = "Numéro de commande au format TELROLIO requis, respectant les critères ci-dessous :\n* 10 caractère, commencant par C50\n* 25 caractères, commencant par CD ou 0\n* format historique existant précédemment saisi dans PVR au statut partiel")]
    public bool? _controlCommandeFormat => ControlCommandeFormat();

    [Required(ErrorMessage = "Vous devez renseigner le montant total pour toutes les commandes")]
    public bool? _controlCommandeMontantTotal => ControlCommandeMontantTotal();

    [Required(ErrorMessage = "Des numéros sont en doublon")]
    public bool? _controlCommandeDuplicata => ControlCommandeDuplicata();

    public InitialisationPvRecetteForm() { }
    private InitialisationPvRecetteForm(IEnumerable<Commande> commandes)
    {
        Commandes = commandes.Select(c => new CommandePvRecette(c)).ToList();
    }

    public InitialisationPvRecetteForm(Entities.ContratSousTraitance contratSousTraitance, Commande commande) : this([commande])
    {
        IdFournisseur = contratSousTraitance.IdEtablissementSecondaire;
        IdContratSousTraitance = contratSousTraitance.Id;
    }

    public InitialisationPvRecetteForm(Entities.PvRecette pvRecette) : this(pvRecette.PvRecetteCommandeLinks.Select(l => l.Commande))
    {
        IdFournisseur = pvRecette.EtablissementId;
        IdPvRecette = pvRecette.Id;
        TypePV = pvRecette.Type;

        foreach (CommandePvRecette commande in Commandes)
        {
            // Each order gets the amount of the link with the same Numero that belongs to this PV,
            // or null when no such link exists.
            PvRecetteCommandeLink? link = pvRecette.PvRecetteCommandeLinks
                .FirstOrDefault(l => l.Commande.Numero == commande.Numero && l.PvRecetteId == IdPvRecette);
            
            commande.Montant = link?.Montant;
        }
    }

    /// <summary>
    /// Copies the identifiers and keeps the order of the entries. An entry whose Numero matches one
    /// of commandes is rebuilt from that order, which drops its Montant and CanInitCommande. An
    /// unmatched entry is kept as the same object.
    /// </summary>
    public InitialisationPvRecetteForm(InitialisationPvRecetteForm initForm, IEnumerable<Commande> commandes)
    {
        IdFournisseur = initForm.IdFournisseur;
        IdPvRecette = initForm.IdPvRecette;
        TypePV = initForm.TypePV;
        IdContratSousTraitance = initForm.IdContratSousTraitance;
        Commandes = [];
        foreach (CommandePvRecette commandePvRecette in initForm.Commandes)
        {
            Commande? commande = commandes.FirstOrDefault(c => c.Numero == commandePvRecette.Numero);
            Commandes.Add(commande is not null ? new(commande) : commandePvRecette);
        }
    }

    private bool? ControlCommandeFormat()
    {
        if (string.IsNullOrWhiteSpace(IdContratSousTraitance) && Commandes.Any(c =>
            {
                // An entry without CanInitCommande counts as existing. Only entries reported as
                // not existing whose Numero also fails FormatHelper.CheckNumeroCommande make the
                // check fail.
                bool exist = c.CanInitCommande?.Exist ?? true;
                bool formatValid = FormatHelper.CheckNumeroCommande(c.Numero);

                return !exist && !formatValid;
            }))
        {
            return null;
        }

        return true;
    }
    private bool? ControlCommandeDuplicata()
    {
        // For TOTALE_UNIQUE and PARTIEL only the first number is taken, so no duplicate can be
        // found. For TOTALE_MULTIPLE ["C5","C5"] gives 2 against 1 distinct, and the check fails.
        IEnumerable<string> listNumero = TypePV switch
        {
            ETypePVRecette.TOTALE_UNIQUE or ETypePVRecette.PARTIEL => Commandes.Take(1).Select(c => c.Numero),
            ETypePVRecette.TOTALE_MULTIPLE => Commandes.Select(c => c.Numero)
        };

        if (listNumero.Count() != listNumero.Distinct().Count())
        {
            return null;
        }

        return true;
    }
    private bool? ControlCommandeMontantTotal()
    {
        // The pattern reads as (null or < 1) and no CanInitCommande. A total of 0.5 fails when
        // CanInitCommande is null but passes once it is set.
        if (string.IsNullOrWhiteSpace(IdContratSousTraitance) && Commandes.Any(commande => commande.MontantTotal is null or < 1 && commande.CanInitCommande is null))
        {
            return null;
        }

        return true;
    }
}

/// <summary>
/// One order line of the form: number, total and creation date from the order, the amount for this
/// PV, and an optional CanInitCommande status.
/// </summary>
public class CommandePvRecette : IValidable
{
    public CanInitCommande? CanInitCommande;

    public double? MontantTotal { get; set; }
    public double? Montant { get; set; }
    public DateTime? Creation { get; set; }
    public string Numero { get; set; } = "";
    public bool CanEditTotal { get; set; } = true;
    public CommandePvRecette() { }
    public CommandePvRecette(Commande? commande)
    {
        // A null order gives an empty Numero with zero total and amount, and CanEditTotal stays
        // true.
        if (commande == null)
        {
            Numero = "";
            MontantTotal = 0;
            Montant = 0;
            return;
        }
        Creation = commande.Creation;
        Numero = commande.Numero;
        MontantTotal = commande.MontantTotal;
        // The total can be edited only when the order has no main subcontracting contract id.
        CanEditTotal = string.IsNullOrWhiteSpace(commande.IdContratSousTraitancePrincipal);
    }
}

/// <summary>
/// Status flags for one order number. Of these, the form reads only Exist, in its format check.
/// </summary>
public class CanInitCommande
{
    public bool CanInitTotal { get; set; }
    public bool CanInitPartiel { get; set; }
    public bool Exist { get; set; }
    public string Numero { get; set; }
}
