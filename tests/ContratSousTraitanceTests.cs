/*
 * Tests the subcontracting contract mappings and rules. The ContratSousTraitanceMapper expressions
 * are compiled and run to build a form from a contract or workflow plus a dashboard entity, and
 * the tests cover TryValidate on that form, ContratSousTraitanceViewModel display and PV-creation
 * permission, and the export mappers. Contrat returns a fresh validated, complete contract whose
 * order is not closed; each case changes one thing, so a single rule shows on its own.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;
using Dravotra.CreSus.Core.Models.Models.Dto;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.Synchronisation.Abstractions.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Tests;

public class ContratSousTraitanceTests
{
    /// <summary>
    /// Shared read-only: its id matches the contract's IdTableauDeBord and its agency id matches
    /// AgenceEntite.
    /// </summary>
    private static readonly TdbServiceAgenceEntity Tdb = new() { IdTdb = "tdb-1", NameTdb = "TDB Lyon Est", IdAgence = "agence-1", IdentifiantAgence = "LYO" };

    // Contrat validé et complet, dont la commande n'est pas soldée
    private static ContratSousTraitance Contrat() => new()
    {
        Numero = 12, NumeroBuAdresseDeFacturation = "BU01", Statut = EStatutContratSousTraitance.Valide, AgenceEntite = "agence-1", IdTableauDeBord = "tdb-1",
        Createur = new Utilisateur { Nom = "Martin", Prenom = "Alice" },
        Etablissement = new Etablissement
        {
            Nom = "Elec Services", Siren = "123456789", Nic = "00012", Statut = EStatutEtablissement.Ouvert, FormeSociale = new FormeSociale { Nom = "SAS" },
            SousFamille = new SousFamille { Famille = new Famille { TypeFournisseur = new TypeFournisseur { CmdMultiple = true } } },
        },
        IdEtablissementSecondaire = "etab-2",
        EtablissementSecondaire = new Etablissement { Nom = "Elec Est", Siren = "123456789", Nic = "00020", Situation = new Situation { CreationPVR = true } },
        IdClient = "client-1", Client = new Client { Nom = "Mairie de Lyon" }, IdModelContrat = "modele-1", ModelContratName = "Contrat cadre",
        CommandeClient = "CC-77", NumAffaire = "AF1234", IdNaturePrestation = "np-1", NaturePrestation = new NaturePrestation { Nom = "Travaux" },
        NomRepresentant = "Durand", PrenomRepresentant = "Paul", PosteRepresentant = "Gérant", EmailRepresentant = "paul@elec.fr", TelephoneRepresentant = "0600",
        NumeroVoieTravaux = "3 rue Neuve", CodePostalAdresseTravaux = "69003", VilleAdresseTravaux = "Lyon",
        DateDebut = new DateTime(2025, 4, 1), DateFin = new DateTime(2025, 6, 30), CodeSite = "SITE01", DescriptifTravaux = "Câblage",
        IdDocumentDevis = "devis-1", NumeroDevis = "D-45", DateEditionDevis = new DateTime(2025, 3, 1),
        IsPenaliteRetard = true, IdPenaliteRetard = "pen-1", PenaliteDeRetard = new PenaliteDeRetard { Nom = "1 % par jour" },
        IdModeDePaiement = "mp-1", ModeDePaiement = new ModeDePaiement { Nom = "Virement" }, IdTypeDePaiement = "tp-1", TypeDePaiement = new TypeDePaiement { Nom = "30 jours" },
        IdTvaApplicable = "tva-1", TvaApplicable = new TvaApplicable { Nom = "20 %" },
        NumeroDeCommande = "C501234567", TotalCommande = 1500, Commande = new Commande { Numero = "C501234567", MontantTotal = 1500 },
        AgenceAdresseDeFacturation = "agence-fact", NomBuAdresseDeFacturation = "BU Lyon",
        NomAdresseDeFacturation = "Siège", Adresse1AdresseDeFacturation = "10 quai Est", CodePostalAdresseDeFacturation = "69002", VilleAdresseDeFacturation = "Lyon",
        IdContrat = "doc-contrat", Contrat = new DocumentAchat { Creation = new DateTime(2025, 3, 20) },
        Postes =
        [
            new Poste { Nom = "Gaines", PosteIndex = 1, PrixUnitaire = 10, Quantite = 100, Unite = new Unite { Nom = "m" } },
            new Poste { Nom = "Pose", PosteIndex = 2, PrixUnitaire = 250, Quantite = 2 },
        ],
    };

    // Formulaire du contrat ; le nom de la BU de facturation n'est pas sur le contrat : le front le reprend de l'agence choisie
    private static ContratSousTraitanceFormModel Formulaire(ContratSousTraitance contrat)
    {
        // The mapper is an expression tree, so it is compiled into a delegate before being called
        // with the contract and the dashboard.
        var form = ContratSousTraitanceMapper.MapperCST.Compile()(contrat, Tdb);
        form.AgenceFacturation.Nom = "BU Lyon";
        return form;
    }

    [Fact]
    public void MapperWorkflow_donne_le_formulaire_complet_du_contrat_et_ses_etapes()
    {
        var etape = new EtapeWorkflow { Order = 1, Validation = EWorkflowValidation.ContratSousTraitance_niveau1, Statut = EStatutWorkflow.Validee };
        var workflow = new WorkflowContratDeSousTraitance { ContratSousTraitance = Contrat(), Etapes = [etape] };

        var form = ContratSousTraitanceMapper.MapperWorkflow.Compile()(workflow, Tdb);

        // Each workflow step is carried over with its id, order and status.
        Assert.Equal((etape.Id, 1, EStatutWorkflow.Validee), form.EtapesWorkflow.Select(e => (e.Id, e.Order, e.Statut)).Single());
        // IdEtablissement is the secondary establishment's id. Siret is the main establishment's
        // Siren followed by its Nic: 123456789 + 00012 gives 12345678900012.
        Assert.Equal(("TDB Lyon Est", "etab-2", "12345678900012", "SAS"), (form.TableauDeBordDisplayDisplayName, form.IdEtablissement, form.Siret, form.FormeSociale));
        Assert.Equal(("Durand Paul", "BU01", "Siège"), (form.Representant.DisplayName, form.AgenceFacturation.NumBu, form.AdresseFacturation.Nom));
        // Line total is unit price times quantity: 10 × 100 = 1000. The order total of 1500 is
        // taken from the contract.
        Assert.Equal(("m", 1000d, 1500d), (form.Postes[0].UniteName, form.Postes[0].TotalHt, form.TotalCommande));
    }

    /// <summary>
    /// Each entry changes one field and gives the exact expected message, or null for a valid form.
    /// An empty order number passes while a short malformed one fails, a blank penalty id only
    /// fails while IsPenaliteRetard is true, and "AF12345" fails for having seven characters.
    /// </summary>
    public static TheoryData<Action<ContratSousTraitanceFormModel>, string?> Saisies => new()
    {
        { f => f.IdClient = "", "- Client" },
        { f => f.NumAffaire = "", "- N° affaire" },
        { f => f.NumAffaire = "AF12345", "- Le n° affaire doit faire 6 caractères" },
        { f => f.NumeroDeCommande = "C5012", "- Numéro de commande au format TELROLIO requis, respectant les critères ci-dessous :\n* 10 caractère, commencant par C50\n* 25 caractères, commencant par CD ou 0" },
        { f => f.NumeroDeCommande = "", null },
        { f => f.Postes.Clear(), "- Au moins 1 poste doit être présent dans le tableau" },
        { f => f.IdPenaliteRetard = " ", "- Pénalités de retard" },
        { f => (f.IsPenaliteRetard, f.IdPenaliteRetard) = (false, ""), null },
        { f => f.Representant.Email = "", "- Email" },
    };

    [Theory]
    [MemberData(nameof(Saisies))]
    public void TryValidate_controle_la_saisie_du_contrat(Action<ContratSousTraitanceFormModel> saisie, string? erreur)
    {
        var form = Formulaire(Contrat());
        saisie(form);

        Assert.Equal(erreur is null, form.TryValidate(out var resultats));
        // Comparing the whole message list checks that the change produces exactly that one error.
        Assert.Equal(erreur is null ? [] : [erreur], resultats.Select(r => r.ErrorMessage));
    }

    [Fact]
    public void ContratSousTraitanceViewModel_montre_le_contrat_et_ses_pv()
    {
        var contrat = Contrat();
        // The links are inserted PV 2 first, but InfoPVRCommandes is expected in PV number order.
        contrat.Commande!.PvRecetteCommandeLinks =
        [
            new() { PvRecette = new PvRecette { NumBu = "BU01", Numero = 2 }, Montant = 300, Creation = new DateTime(2025, 5, 2) },
            new() { PvRecette = new PvRecette { NumBu = "BU01", Numero = 1 }, Montant = 200, Creation = new DateTime(2025, 5, 1) },
        ];

        var vue = new ContratSousTraitanceViewModel(contrat);

        // The number joins the billing BU and the contract number, as in CST-BU01-12. A contract
        // without avenant shows an empty avenant number. The generation date is the contract
        // document's creation date.
        Assert.Equal(("CST-BU01-12", "", 1500d, $"{new DateTime(2025, 3, 20):dd/MM/yyyy}"), (vue.Numero, vue.NumAvenant, vue.Montant, vue.DateGeneration));
        Assert.Equal(("Elec Services - 12345678900012", "Martin Alice"), (vue.RaisonSociale, vue.Demandeur));
        // CommandeMultiples follows CmdMultiple on the supplier type. The reception status is
        // expected to stay Aucune even though the PVs total 500 out of 1500.
        Assert.Equal((true, EStatutReceptionCST.Aucune, true, true), (vue.CommandeMultiples, vue.StatutReception, vue.CanCreateAvenant, vue.CanCreatePVR));
        Assert.Equal([("PV - BU01 - 1", 200d), ("PV - BU01 - 2", 300d)], vue.InfoPVRCommandes.Select(i => (i.Nom, i.Montant)));
    }

    /// <summary>
    /// Each action removes one precondition for PV creation: the contract document, an open
    /// supplier, an order not closed by hand, or a secondary establishment situation allowing PVs.
    /// </summary>
    public static TheoryData<Action<ContratSousTraitance>> EmpechementsPvr => new()
    {
        c => c.IdContrat = null,
        c => c.Etablissement!.Statut = EStatutEtablissement.EnCours,
        c => c.Commande!.SoldeManuel = true,
        c => c.EtablissementSecondaire!.Situation!.CreationPVR = false,
    };

    [Theory]
    [MemberData(nameof(EmpechementsPvr))]
    public void ContratSousTraitanceViewModel_refuse_le_pvr(Action<ContratSousTraitance> empechement)
    {
        var contrat = Contrat();
        empechement(contrat);

        // Any single missing precondition is enough to refuse PV creation.
        Assert.False(new ContratSousTraitanceViewModel(contrat).CanCreatePVR);
    }

    [Fact]
    public void ExportCSTMapper_et_ExportCSTInfoComplMapper_donnent_la_ligne_d_export_du_contrat()
    {
        var contrat = Contrat();
        // With ClientName null, the client name is expected from the Client navigation.
        contrat.ClientName = null;

        var ligne = new ExportCSTMapper().Mapper.Compile()(contrat);
        var info = new ExportCSTInfoComplMapper().Mapper.Compile()(Tdb);

        // The export shows the secondary establishment with its own Siret (Nic 00020) rather than
        // the main one, and shows the requester as Nom then Prenom.
        Assert.Equal(("Elec Est - 12345678900020", "Mairie de Lyon", "Contrat cadre", "Martin Alice"), (ligne.Etablissement, ligne.Client, ligne.ContratClient, ligne.Demandeur));
        Assert.Equal(($"{new DateTime(2025, 4, 1):dd/MM/yyyy}", $"{new DateTime(2025, 6, 30):dd/MM/yyyy}", $"{new DateTime(2025, 3, 1):dd/MM/yyyy}"), (ligne.DateDebut, ligne.DateFin, ligne.DateEditionDevis));
        Assert.Equal(("Travaux", "1 % par jour", "Virement", "20 %", "30 jours"), (ligne.NaturePrestation, ligne.PenalitesRetard, ligne.ModePaiement, ligne.TVAApplicable, ligne.TypePaiement));
        // The complementary mapper reads only the dashboard entity: agency code and id, dashboard
        // name and id.
        Assert.Equal(("LYO", "agence-1", "TDB Lyon Est", "tdb-1"), (info.AgenceName, info.AgenceId, info.TdbName, info.TdbId));
    }
}
