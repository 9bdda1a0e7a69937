/*
 * Tests the acceptance report (PV) forms: building a PvRecetteForm from a subcontracting contract
 * or from an initialisation form plus stored orders, generating the PV, and the validation
 * messages. A shared contract has one order of 1 000 € that already carries a 400 € report link,
 * so 600 € remains to receive. Formulaire fills a valid partial form on top of it, and each test
 * changes one input and compares the exact error list from Validation.Erreurs. Order numbers,
 * amounts, duplicates, e-mails and the evaluation are checked.
 */
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Api.PvRecette;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;

using static Dravotra.CreSus.Core.Models.Tests.Validation;

namespace Dravotra.CreSus.Core.Models.Tests;

public class PvRecetteTests
{
    // Contrat dont la commande de 1 000 € a déjà reçu un PV de 400 €
    private static ContratSousTraitance Contrat()
    {
        // The order's already-received amount is read from its report links. This single 400 €
        // link leaves 600 € of the 1 000 € total.
        var commande = new Commande { Numero = "C501234567", MontantTotal = 1000 };
        commande.PvRecetteCommandeLinks.Add(new PvRecetteCommandeLink { Commande = commande, Montant = 400 });
        return new ContratSousTraitance
        {
            IdEtablissement = "etab-mere", IdEtablissementSecondaire = "etab-2", IdTableauDeBord = "tdb-1",
            AgenceEntite = "agence-1", CodeSite = "SITE01", NumAffaire = "AF1234", Commande = commande,
        };
    }

    // Formulaire ouvert depuis le contrat puis rempli par l'utilisateur (réception partielle)
    private static PvRecetteForm Formulaire(double? montant = 250)
    {
        // Building from the contract fills InitForm with the contract's order, so Commandes[0]
        // below is that order.
        var form = new PvRecetteForm(Contrat())
        {
            DateExamenTravaux = new DateTime(2025, 3, 14),
            EmailDtos = [new EmailDto { Email = "chef@dravotra.fr" }],
            Evaluation = new EvaluationForm { IdModelEvaluation = "modele-1", CountQuestion = 1, Responses = [new ResponseEvaluationForm { Value = 80 }] },
        };
        form.InitForm.TypePV = ETypePVRecette.PARTIEL;
        // The default 250 stays under the 600 € remaining, so the default form has no error. Tests
        // pass other amounts, or null, to trigger the amount rules.
        form.InitForm.Commandes[0].Montant = montant;
        return form;
    }

    [Fact]
    public void PvRecetteForm_depuis_un_contrat_se_valide_et_genere_le_pv()
    {
        var form = Formulaire();

        Assert.Empty(Erreurs(form));
        var pv = form.GeneratePv();

        // EtablissementId comes from the contract's IdEtablissement ("etab-mere"), not from the
        // secondary establishment.
        Assert.Equal(("etab-mere", new DateTime(2025, 3, 14), ETypePVRecette.PARTIEL), (pv.EtablissementId, pv.ExamenTravaux, pv.Type));
        // A PARTIEL report is generated as a reception with reserve and not without reserve.
        Assert.Equal((true, false), (pv.ReceptionAvecReserve, pv.ReceptionSansReserve));
        Assert.Equal(["chef@dravotra.fr"], pv.Emails);
        Assert.Equal(["tdb-1"], pv.TdbIds);
        Assert.Equal(("AF1234", "SITE01", "modele-1"), (pv.NumAffaire, pv.CodeSite, pv.ModeleEvaluationId));
    }

    [Fact]
    public void PvRecetteForm_depuis_un_formulaire_initial_garde_le_contrat_et_reprend_les_commandes_en_base()
    {
        var contrat = Contrat();
        var initForm = new InitialisationPvRecetteForm(contrat, contrat.Commande!);
        // This edited total is expected to be replaced by the stored order's 1 000 when the form
        // is rebuilt.
        initForm.Commandes[0].MontantTotal = 999;
        // This order is not among the stored orders passed below, so it keeps its own total of 50.
        initForm.Commandes.Add(new CommandePvRecette { Numero = "C509999999", MontantTotal = 50 });

        var form = new PvRecetteForm(initForm, [contrat.Commande!]);

        // The supplier id is taken from the contract's secondary establishment ("etab-2").
        Assert.Equal((contrat.Id, "etab-2"), (form.InitForm.IdContratSousTraitance, form.InitForm.IdFournisseur));
        // Worked case: the first order's 999 becomes the stored 1000; the second keeps 50.
        Assert.Equal([1000d, 50d], form.InitForm.Commandes.Select(c => c.MontantTotal));
        // The already-received amount, 400, is the sum of the stored order's report links.
        Assert.Equal(400, form.MontantDejaReceptionne);
    }

    [Theory]
    [InlineData(" C501234567 ", true)]
    [InlineData("C5012345678", false)]
    [InlineData("CD12345678901234567890ABC", true)]
    [InlineData("0123456789012345678901234", true)]
    [InlineData(" ", false)]
    public void CheckNumeroCommande_accepte_les_trois_formats_TELROLIO(string numero, bool attendu)
    {
        // The padded case passes, so surrounding spaces are ignored. The 11-character variant and
        // a blank string are rejected, and both 25-character strings are accepted.
        Assert.Equal(attendu, FormatHelper.CheckNumeroCommande(numero));
    }

    [Theory]
    [InlineData("C501234567", 1000d, false, ETypePVRecette.TOTALE_UNIQUE, null)]
    [InlineData("12345", 1000d, false, ETypePVRecette.TOTALE_UNIQUE, "Numéro de commande au format TELROLIO")]
    [InlineData("12345", 1000d, true, ETypePVRecette.TOTALE_UNIQUE, null)]
    [InlineData("C501234567", 0.5d, null, ETypePVRecette.TOTALE_UNIQUE, "Vous devez renseigner le montant total")]
    [InlineData("C501234567;C501234567", 1000d, false, ETypePVRecette.TOTALE_MULTIPLE, "Des numéros sont en doublon")]
    [InlineData("C501234567;C501234567", 1000d, false, ETypePVRecette.PARTIEL, null)]
    public void InitialisationPvRecetteForm_sans_contrat_controle_format_montant_total_et_doublons(
        string numeros, double? total, bool? existe, ETypePVRecette type, string? erreur)
    {
        var initForm = new InitialisationPvRecetteForm
        {
            TypePV = type,
            Commandes = numeros.Split(';').Select(n => new CommandePvRecette
            {
                Numero = n, MontantTotal = total, CanInitCommande = existe is null ? null : new CanInitCommande { Exist = existe.Value },
            }).ToList(),
        };

        // Without a contract the form checks each order on its own. A number in the wrong format
        // is accepted when CanInitCommande reports that the order exists. A total of 0.5 with no
        // existence check is refused. A repeated number is an error for TOTALE_MULTIPLE but not
        // for PARTIEL.
        var erreurs = Erreurs(initForm);

        if (erreur is null) Assert.Empty(erreurs);
        else Assert.StartsWith(erreur, Assert.Single(erreurs));
    }

    [Fact]
    public void InitialisationPvRecetteForm_partielle_sans_commande_se_valide()
    {
        // A partial report with no order at all produces no error.
        Assert.Empty(Erreurs(new InitialisationPvRecetteForm { TypePV = ETypePVRecette.PARTIEL }));
    }

    [Fact]
    public void PvRecetteForm_controle_chaque_commande_avec_son_propre_deja_receptionne()
    {
        static Commande Commande(string numero, double total, double recu)
        {
            var commande = new Commande { Numero = numero, MontantTotal = total };
            commande.PvRecetteCommandeLinks.Add(new PvRecetteCommandeLink { Commande = commande, Montant = recu });
            return commande;
        }
        // Remaining per order: 1000 − 400 = 600 and 500 − 450 = 50.
        Commande[] commandes = [Commande("C501234567", 1000, 400), Commande("C507654321", 500, 450)];
        var initForm = new InitialisationPvRecetteForm { TypePV = ETypePVRecette.TOTALE_MULTIPLE, Commandes = [new() { Numero = "C501234567" }, new() { Numero = "C507654321" }] };
        var form = new PvRecetteForm(initForm, commandes);
        const string erreur = "Le montant receptionné ne peut pas être supérieur au montant total de la commande.";

        (form.InitForm.Commandes[0].Montant, form.InitForm.Commandes[1].Montant) = (600, 50);
        Assert.DoesNotContain(erreur, Erreurs(form));
        // 51 exceeds the second order's 50 remaining, so the error must appear.
        form.InitForm.Commandes[1].Montant = 51;
        Assert.Contains(erreur, Erreurs(form));
    }

    [Theory]
    [InlineData(600.005d, null)]
    [InlineData(601d, "Le montant receptionné ne peut pas être supérieur au montant total de la commande.")]
    [InlineData(null, "Veuillez saisir le montant réceptionné.")]
    public void PvRecetteForm_controle_le_montant_receptionne_avec_le_deja_receptionne(double? montant, string? erreur)
    {
        // Against 600 € remaining, 600.005 is accepted but 601 is rejected, so a sub-cent excess
        // is tolerated. A null amount gives only the "enter the amount" message.
        Assert.Equal(erreur is null ? [] : [erreur], Erreurs(Formulaire(montant)));
    }

    [Theory]
    [InlineData("chef@dravotra.fr;achat.site-2@dravotra-bat.com", null)]
    [InlineData("chef@dravotra", "Veuillez saisir une adresse mail valide.")]
    [InlineData("chef@dravotra.fr; CHEF@Dravotra.fr ", "Veuillez ne pas avoir de doublon de mail.")]
    public void PvRecetteForm_controle_les_emails(string emails, string? erreur)
    {
        var form = Formulaire();
        // Replaces the default valid e-mail. The third case shows duplicates are found after
        // trimming and ignoring case, and a domain without a dot is invalid.
        form.EmailDtos = emails.Split(';').Select(e => new EmailDto { Email = e }).ToList();

        Assert.Equal(erreur is null ? [] : [erreur], Erreurs(form));
    }

    [Theory]
    [InlineData(40, "", 1, "Le commentaire d'évaluation est obligatoire pour une évaluation avec au moins une note insatisfaisante.")]
    [InlineData(40, "Retard", 1, null)]
    [InlineData(80, "", 2, "Vous devez répondre à l'intégralité du questionnaire d'évaluation.")]
    public void PvRecetteForm_controle_l_evaluation(int note, string commentaire, int nombreQuestions, string? erreur)
    {
        // A score of 40 counts as unsatisfactory and then needs a comment, while 80 does not. With
        // CountQuestion set to 2 and only one response, the questionnaire is incomplete.
        var form = Formulaire();
        (form.Evaluation.Responses[0].Value, form.Evaluation.Commentaire, form.Evaluation.CountQuestion) = (note, commentaire, nombreQuestions);

        Assert.Equal(erreur is null ? [] : [erreur], Erreurs(form));
    }
}
