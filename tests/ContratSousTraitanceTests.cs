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
    private static readonly TdbServiceAgenceEntity Tdb = new()
    {
        IdTdb = "tdb-1", NameTdb = "TDB Lyon Est", IdAgence = "agence-1", IdentifiantAgence = "LYO",
    };

    // Contrat validé, complet, dont la commande n'est pas soldée
    private static ContratSousTraitance Contrat()
    {
        var type = new TypeFournisseur { Code = "ST", Nom = "Sous-traitant", CmdMultiple = true };
        var famille = new Famille { Code = "EL", Nom = "Electricité", TypeFournisseur = type };
        var mere = new Etablissement
        {
            Nom = "Elec Services", Siren = "123456789", Nic = "00012", Statut = EStatutEtablissement.Ouvert,
            Adresse = "1 rue du Port", CodePostal = "69001", Ville = "Lyon", Pays = "France",
            FormeSociale = new FormeSociale { Nom = "SAS" }, CapitalSocial = 10000, LocalisationRCS = "Lyon",
            NumOperis = "OP-1", SousFamille = new SousFamille { Code = "CF", Nom = "Courant faible", Famille = famille },
        };
        var secondaire = new Etablissement
        {
            Nom = "Elec Services Est", Siren = "123456789", Nic = "00020",
            Situation = new Situation { Nom = "Actif", CreationPVR = true, CreationCST = true },
        };
        var unite = new Unite { Nom = "m²" };
        return new ContratSousTraitance
        {
            Numero = 12, NumeroBuAdresseDeFacturation = "BU01", Statut = EStatutContratSousTraitance.Valide,
            AgenceEntite = "agence-1", IdTableauDeBord = "tdb-1",
            Createur = new Utilisateur { Nom = "Martin", Prenom = "Alice" },
            Etablissement = mere, IdEtablissement = mere.Id, EtablissementSecondaire = secondaire, IdEtablissementSecondaire = secondaire.Id,
            IdClient = "client-1", Client = new Client { Nom = "Mairie de Lyon" },
            IdModelContrat = "modele-1", ModelContratName = "Contrat cadre",
            CommandeClient = "CC-77", NumAffaire = "AF1234", IdNaturePrestation = "np-1", NaturePrestation = new NaturePrestation { Nom = "Travaux" },
            IdRepresentant = "rep-1", NomRepresentant = "Durand", PrenomRepresentant = "Paul", PosteRepresentant = "Gérant",
            EmailRepresentant = "paul@elec.fr", TelephoneRepresentant = "0600000000",
            NumeroVoieTravaux = "3 avenue des Lilas", CodePostalAdresseTravaux = "69003", VilleAdresseTravaux = "Lyon",
            DateDebut = new DateTime(2025, 4, 1), DateFin = new DateTime(2025, 6, 30), CodeSite = "SITE01", DescriptifTravaux = "Câblage",
            IdDocumentDevis = "devis-1", NumeroDevis = "D-45", DateEditionDevis = new DateTime(2025, 3, 1),
            IsPenaliteRetard = true, IdPenaliteRetard = "pen-1", PenaliteDeRetard = new PenaliteDeRetard { Nom = "1 % par jour" },
            IdModeDePaiement = "mp-1", ModeDePaiement = new ModeDePaiement { Nom = "Virement" },
            IdTypeDePaiement = "tp-1", TypeDePaiement = new TypeDePaiement { Nom = "30 jours" },
            IdTvaApplicable = "tva-1", TvaApplicable = new TvaApplicable { Nom = "20 %" },
            NumeroDeCommande = "C501234567", TotalCommande = 1500,
            Commande = new Commande { Numero = "C501234567", MontantTotal = 1500 },
            AgenceAdresseDeFacturation = "agence-fact", NomBuAdresseDeFacturation = "BU Lyon",
            IdAdresseDeFacturation = "adr-1", NomAdresseDeFacturation = "Siège", Adresse1AdresseDeFacturation = "10 quai Est",
            CodePostalAdresseDeFacturation = "69002", VilleAdresseDeFacturation = "Lyon",
            IdContrat = "doc-contrat", Contrat = new DocumentAchat { Creation = new DateTime(2025, 3, 20) },
            Postes =
            [
                new Poste { Nom = "Gaines", PosteIndex = 1, PrixUnitaire = 10, Quantite = 100, Unite = unite },
                new Poste { Nom = "Pose", PosteIndex = 2, PrixUnitaire = 250, Quantite = 2 },
            ],
        };
    }

    private static ContratSousTraitanceFormModel Formulaire()
    {
        var form = ContratSousTraitanceMapper.MapperCST.Compile()(Contrat(), Tdb);
        // Le nom de la BU de facturation n'est pas sur le contrat : le front le reprend de l'agence choisie
        form.AgenceFacturation.Nom = "BU Lyon";
        return form;
    }

    [Fact]
    public void MapperCST_donne_un_formulaire_complet_et_valide()
    {
        var contrat = Contrat();

        var form = ContratSousTraitanceMapper.MapperCST.Compile()(contrat, Tdb);
        form.AgenceFacturation.Nom = "BU Lyon";

        Assert.True(form.TryValidate(out var resultats), string.Join(" | ", resultats.Select(r => r.ErrorMessage)));
        Assert.Equal(("TDB Lyon Est", contrat.IdEtablissementSecondaire, "Martin Alice"), (form.TableauDeBordDisplayDisplayName, form.IdEtablissement, form.CreateurDisplayName));
        Assert.Equal(("Elec Services", "12345678900012", "SAS"), (form.RaisonSocialeMere, form.Siret, form.FormeSociale));
        Assert.Equal("Durand Paul", form.Representant.DisplayName);
        Assert.Equal(("agence-fact", "BU01", "Siège"), (form.AgenceFacturation.Id, form.AgenceFacturation.NumBu, form.AdresseFacturation.Nom));
        Assert.Equal(1500, form.TotalCommande);
        var poste = form.Postes[0];
        Assert.Equal(("Gaines", 1, "m²", 1000d), (poste.Descriptif, poste.PosteIndex, poste.UniteName, poste.TotalHt));
    }

    [Fact]
    public void MapperWorkflow_ajoute_les_etapes_du_workflow()
    {
        var contrat = Contrat();
        var workflow = new WorkflowContratDeSousTraitance
        {
            ContratSousTraitance = contrat,
            Etapes =
            [
                new EtapeWorkflow { Order = 1, Validation = EWorkflowValidation.ContratSousTraitance_niveau1, Statut = EStatutWorkflow.Validee },
                new EtapeWorkflow { Order = 2, Validation = EWorkflowValidation.ContratSousTraitance_niveau2, Statut = EStatutWorkflow.AValider },
            ],
        };

        var form = ContratSousTraitanceMapper.MapperWorkflow.Compile()(workflow, Tdb);

        Assert.Equal(contrat.Id, form.Id);
        Assert.Equal(
            [(1, EWorkflowValidation.ContratSousTraitance_niveau1, EStatutWorkflow.Validee), (2, EWorkflowValidation.ContratSousTraitance_niveau2, EStatutWorkflow.AValider)],
            form.EtapesWorkflow.Select(e => (e.Order, e.Validation, e.Statut)));
    }

    public static TheoryData<Action<ContratSousTraitanceFormModel>, string> Fautes => new()
    {
        { f => f.IdClient = "", "- Client" },
        { f => f.NumAffaire = "", "- N° affaire" },
        { f => f.NumAffaire = "AF12345", "- Le n° affaire doit faire 6 caractères" },
        { f => f.NumeroDeCommande = "C5012", "- Numéro de commande au format TELROLIO requis, respectant les critères ci-dessous :\n* 10 caractère, commencant par C50\n* 25 caractères, commencant par CD ou 0" },
        { f => f.Postes.Clear(), "- Au moins 1 poste doit être présent dans le tableau" },
        { f => f.IdPenaliteRetard = " ", "- Pénalités de retard" },
        { f => f.Representant.Email = "", "- Email" },
        { f => f.AgenceFacturation.NumBu = null!, "- Numéro BU " },
    };

    [Theory]
    [MemberData(nameof(Fautes))]
    public void TryValidate_signale_l_erreur_du_formulaire(Action<ContratSousTraitanceFormModel> faute, string message)
    {
        var form = Formulaire();
        faute(form);

        Assert.False(form.TryValidate(out var resultats));
        Assert.Equal([message], resultats.Select(r => r.ErrorMessage));
    }

    [Fact]
    public void TryValidate_accepte_l_absence_de_penalite_et_de_numero_de_commande()
    {
        var form = Formulaire();
        form.IsPenaliteRetard = false;
        form.IdPenaliteRetard = null!;
        form.NumeroDeCommande = null!;

        Assert.True(form.TryValidate(out _));
    }

    [Fact]
    public void ContratSousTraitanceViewModel_montre_le_contrat_et_permet_pvr_et_avenant()
    {
        var contrat = Contrat();
        var pv1 = new PvRecette { NumBu = "BU01", Numero = 1 };
        var pv2 = new PvRecette { NumBu = "BU01", Numero = 2 };
        contrat.Commande!.PvRecetteCommandeLinks =
        [
            new PvRecetteCommandeLink { PvRecette = pv2, Montant = 300, Creation = new DateTime(2025, 5, 2) },
            new PvRecetteCommandeLink { PvRecette = pv1, Montant = 200, Creation = new DateTime(2025, 5, 1) },
        ];
        contrat.Workflows =
        [
            new WorkflowContratDeSousTraitance { Commentaire = "Ancien refus", Creation = new DateTime(2025, 3, 1) },
            new WorkflowContratDeSousTraitance { Commentaire = "Validé", Creation = new DateTime(2025, 3, 10) },
        ];

        var vue = new ContratSousTraitanceViewModel(contrat);

        Assert.Equal(("CST-BU01-12", "", 1500d), (vue.Numero, vue.NumAvenant, vue.Montant));
        Assert.Equal(("Elec Services - 12345678900012", "Martin Alice", "20/03/2025"), (vue.RaisonSociale, vue.Demandeur, vue.DateGeneration));
        Assert.Equal("Validé", vue.MessageRefus);
        Assert.True(vue.CommandeMultiples);
        Assert.Equal(EStatutReceptionCST.Aucune, vue.StatutReception);
        Assert.True(vue.CanCreateAvenant);
        Assert.True(vue.CanCreatePVR);
        Assert.Equal([("PV - BU01 - 1", 200d), ("PV - BU01 - 2", 300d)], vue.InfoPVRCommandes.Select(i => (i.Nom, i.Montant)));
        Assert.Equal(1500, vue.MontantTotalCommande);
    }

    public static TheoryData<Action<ContratSousTraitance>> EmpechementsPvr => new()
    {
        c => c.IdContrat = null,
        c => c.Etablissement!.Statut = EStatutEtablissement.EnCours,
        c => c.StatutReception = EStatutReceptionCST.Complet,
        c => c.Statut = EStatutContratSousTraitance.Archive,
        c => c.Commande!.SoldeManuel = true,
        c => c.Commande = null,
        c => c.EtablissementSecondaire!.Situation!.CreationPVR = false,
    };

    [Theory]
    [MemberData(nameof(EmpechementsPvr))]
    public void ContratSousTraitanceViewModel_refuse_le_pvr(Action<ContratSousTraitance> empechement)
    {
        var contrat = Contrat();
        empechement(contrat);

        Assert.False(new ContratSousTraitanceViewModel(contrat).CanCreatePVR);
    }

    [Fact]
    public void ContratSousTraitanceViewModel_refuse_un_second_avenant_actif()
    {
        var contrat = Contrat();
        contrat.Avenants = [new ContratSousTraitance { NumeroAvenant = 1 }];

        Assert.False(new ContratSousTraitanceViewModel(contrat).CanCreateAvenant);
    }

    [Fact]
    public void ExportCSTMapper_donne_la_ligne_d_export_du_contrat()
    {
        var contrat = Contrat();
        contrat.ClientName = null;

        var ligne = new ExportCSTMapper().Mapper.Compile()(contrat);

        Assert.Equal(("agence-1", "tdb-1", "agence-fact"), (ligne.EntiteId, ligne.TableauDeBordId, ligne.BUFacturationId));
        Assert.Equal(("Elec Services Est - 12345678900020", "Mairie de Lyon", "Contrat cadre"), (ligne.Etablissement, ligne.Client, ligne.ContratClient));
        Assert.Equal(("Martin Alice", "Travaux", "AF1234"), (ligne.Demandeur, ligne.NaturePrestation, ligne.NumeroAffaire));
        Assert.Equal(("01/04/2025", "30/06/2025", "01/03/2025"), (ligne.DateDebut, ligne.DateFin, ligne.DateEditionDevis));
        Assert.Equal(("1 % par jour", "Virement", "20 %", "30 jours"), (ligne.PenalitesRetard, ligne.ModePaiement, ligne.TVAApplicable, ligne.TypePaiement));
        Assert.Equal(("C501234567", "BU01", "BU Lyon", 1500d), (ligne.NumeroCommande, ligne.NumeroBU, ligne.NomBU, ligne.TotalCommande));
        Assert.Equal(("Durand", "paul@elec.fr", "10 quai Est", "69002"), (ligne.NomRepresentant, ligne.EmailRepresentant, ligne.Adresse1, ligne.CodePostal));
    }

    [Fact]
    public void ExportCSTInfoComplMapper_donne_les_noms_de_l_agence_et_du_tableau_de_bord()
    {
        var info = new ExportCSTInfoComplMapper().Mapper.Compile()(Tdb);

        Assert.Equal(("LYO", "agence-1"), (info.AgenceName, info.AgenceId));
        Assert.Equal(("TDB Lyon Est", "tdb-1"), (info.TdbName, info.TdbId));
    }
}
