/*
 * Tests how workflows are filtered and displayed. Workflow<T> builds a workflow of agency A1 with
 * ordered steps, each with a single named validator. Filter builds WorkflowFilterData for the test
 * user, who belongs to agencies A1 and A2 with per-agency thresholds and to dashboard T1. Numeros
 * applies the filter's specification through Liste.Appliquer and returns the numbers of the kept
 * workflows in input order, so each expected array is also an order. Other tests check
 * GetViewModel's display fields and WorkflowHelper.GetEtapesHistorique.
 */
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.Utilisateurs.Models.Roles.CreSus;

namespace Dravotra.CreSus.Core.Models.Tests;

public class WorkflowTests
{
    /// <summary>
    /// Role identity names as they appear in UserRoles, taken from the role classes.
    /// </summary>
    private static readonly string Approvisionneur = new RApprovisionneurCreSus().IdentityName;
    private static readonly string AcheteurLocal = new RAcheteurLocalCreSus().IdentityName;
    private static readonly string Manager = new RManagerCreSus().IdentityName;

    /// <summary>
    /// Thresholds: 10000 in A1 and 1000 in A2. The threshold tests below depend on these two
    /// values.
    /// </summary>
    private readonly Utilisateur user = new()
    {
        Nom = "Durand",
        Prenom = "Jean",
        UserAgenceLinks = [new UserAgenceLink { IdAgence = "A1", Seuil = 10000 }, new UserAgenceLink { IdAgence = "A2", Seuil = 1000 }],
    };

    private static readonly Etablissement Fournisseur = new()
    {
        Nom = "Alpha Elec",
        Siren = "123456789",
        Nic = "00012",
        NumOperis = "op-4521",
        SousFamille = new SousFamille { Nom = "Courant faible", Famille = new Famille { Nom = "Electricité", TypeFournisseur = new TypeFournisseur { Code = "ST" } } },
    };

    // workflow de l'agence A1 ; chaque étape : validation, statut, valideur nommé
    private static T Workflow<T>(int numero, EStatutWorkflow statut, params (EWorkflowValidation Validation, EStatutWorkflow Statut, string IdValideur)[] etapes)
        where T : AbstractWorkflow, new() => new T
    {
        // Each step's Order is its index in the argument list, so the first tuple is the first
        // step to validate.
        Numero = numero,
        Statut = statut,
        Agence = "A1",
        Fournisseur = Fournisseur,
        Etapes = etapes.Select((e, i) => new EtapeWorkflow
        {
            Order = i,
            Validation = e.Validation,
            Statut = e.Statut,
            ValideurLinks = [new EtapeValideurLink { IdValideur = e.IdValideur }],
        }).ToList(),
    };

    /// <summary>
    /// Every filter built here uses the same user, the agencies A1 and A2 and the dashboard T1.
    /// Only the display mode and the roles change.
    /// </summary>
    private WorkflowFilterData Filter(AffichageWorkflow affichage, params string[] roles) => new()
    {
        Affichage = affichage,
        User = user,
        UserRoles = roles,
        UserAgences = ["A1", "A2"],
        TableauDeBords = ["T1"],
    };

    /// <summary>
    /// Numero is nullable, so the expected arrays are cast to int? before comparing.
    /// </summary>
    private static List<int?> Numeros(IEnumerable<AbstractWorkflow> workflows, WorkflowFilterData filter)
        => Liste.Appliquer(workflows, filter.GetSpecification()).Select(w => w.Numero).ToList();

    [Theory]
    [InlineData(AffichageWorkflow.MonWorkflow, new[] { 1, 5 })]
    [InlineData(AffichageWorkflow.NMoinsUn, new[] { 2 })]
    [InlineData(AffichageWorkflow.Historique, new[] { 4 })]
    [InlineData(AffichageWorkflow.MesDemandes, new[] { 3 })]
    [InlineData(AffichageWorkflow.MonWorkflow, new[] { 1, 5 }, " OP-4521")]
    public void GetSpecification_garde_les_workflows_de_la_liste_affichee(AffichageWorkflow affichage, int[] attendus, string? numOperis = null)
    {
        const EStatutWorkflow AValider = EStatutWorkflow.AValider, Validee = EStatutWorkflow.Validee;
        // Workflow 3 is created by the user, so it belongs to MesDemandes, while the others, all
        // created by someone else, are split by their steps.
        var demande = Workflow<WorkflowFournisseur>(3, AValider, (EWorkflowValidation.Fournisseur_niveau1, AValider, user.Id));
        demande.CreateurId = user.Id;
        // Expected split for a supplier buyer: 1 and 5 wait on a step the user validates
        // (MonWorkflow). 2 waits on someone else (NMoinsUn). 4 is validated and the user validated
        // one of its steps (Historique). 6 never involves the user.
        List<AbstractWorkflow> workflows =
        [
            Workflow<WorkflowDocument>(1, AValider, (EWorkflowValidation.Document_niveau1, AValider, user.Id)),
            Workflow<WorkflowDocument>(2, AValider, (EWorkflowValidation.Document_niveau1, AValider, "autre")),
            demande,
            Workflow<WorkflowContratDeSousTraitance>(4, Validee, (EWorkflowValidation.ContratSousTraitance_niveau1, Validee, "autre"), (EWorkflowValidation.ContratSousTraitance_niveau2, Validee, user.Id)),
            Workflow<WorkflowContratDeSousTraitance>(5, AValider, (EWorkflowValidation.ContratSousTraitance_niveau1, Validee, "autre"), (EWorkflowValidation.ContratSousTraitance_niveau2, AValider, user.Id)),
            Workflow<WorkflowFournisseur>(6, Validee, (EWorkflowValidation.Fournisseur_niveau1, Validee, "autre"), (EWorkflowValidation.Fournisseur_niveau2, Validee, "autre")),
        ];

        var filter = Filter(affichage, Approvisionneur);
        // The null-forgiving operator lets the four cases without an Operis number pass null. The
        // last case gives the same result with a padded upper-case " OP-4521", so matching ignores
        // case and surrounding spaces.
        filter.UserFilter.NumOperis = numOperis!;

        Assert.Equal(attendus.Cast<int?>(), Numeros(workflows, filter));
    }

    [Fact]
    public void GetViewModel_montre_numero_valideur_courant_et_etape_suivante()
    {
        var workflow = Workflow<WorkflowFournisseur>(12, EStatutWorkflow.AValider,
            (EWorkflowValidation.Fournisseur_niveau1, EStatutWorkflow.Validee, user.Id), (EWorkflowValidation.Fournisseur_niveau2, EStatutWorkflow.AValider, "autre"));
        workflow.Etapes[0].Valideur = user;

        // "BU1" becomes part of the displayed number, which the test expects as "wkf-BU1-12".
        var view = workflow.GetViewModel("BU1");

        Assert.Equal("wkf-BU1-12", view.Numero);
        // Valideur shows the display name of the role for the pending level-2 supplier step, not
        // the step's named validator.
        Assert.Equal(new RAcheteurPlaqueCreSus().DisplayName, view.Valideur);
        Assert.Equal(EWorkflowValidation.Fournisseur_niveau2, view.NextValidation);
        // The history lists only the validated first step, with its level and the validator's
        // name.
        Assert.Equal("Responsable niveau 1: Durand Jean", view.HistoriqueValideurs.Trim());
    }

    [Fact]
    public void GetViewModel_workflow_valide_sans_valideur_ni_etape_suivante()
    {
        // With no step left to validate, the view has an empty validator and no next step.
        var workflow = Workflow<WorkflowDocument>(7, EStatutWorkflow.Validee, (EWorkflowValidation.Document, EStatutWorkflow.Validee, user.Id));

        var view = workflow.GetViewModel("BU1");

        Assert.Equal("", view.Valideur);
        Assert.Null(view.NextValidation);
    }

    // seuil par agence de l'utilisateur (A1 : 10000, A2 : 1000) ; pas de seuil sur ses propres demandes
    [Theory]
    [InlineData(AffichageWorkflow.MonWorkflow, true, new[] { 1, 4 })]
    [InlineData(AffichageWorkflow.MonWorkflow, false, new[] { 1, 2, 3, 4 })]
    [InlineData(AffichageWorkflow.MesDemandes, true, new[] { 1, 2, 3, 4 })]
    public void GetSpecification_filtre_le_montant_sur_le_seuil_de_l_agence(AffichageWorkflow affichage, bool filterSeuil, int[] attendus)
    {
        // Worked case with thresholds on MonWorkflow: 1 (5000 ≤ 10000 in A1) and 4 (no amount) are
        // kept. 2 (20000 > 10000) and 3 (5000 > 1000 in A2) are dropped. MesDemandes keeps all
        // four because they are the user's own requests.
        var workflows = new (double? Montant, string Agence)[] { (5000, "A1"), (20000, "A1"), (5000, "A2"), (null, "A2") }.Select((m, i) =>
        {
            var w = Workflow<WorkflowDocument>(i + 1, EStatutWorkflow.AValider, (EWorkflowValidation.Document, EStatutWorkflow.AValider, user.Id));
            (w.Montant, w.Agence, w.CreateurId) = (m.Montant, m.Agence, user.Id);
            return w;
        }).ToList();
        var filter = Filter(affichage, Approvisionneur);
        filter.FilterSeuil = filterSeuil;

        Assert.Equal(attendus.Cast<int?>(), Numeros(workflows, filter));
    }

    [Theory]
    [InlineData(true, new[] { 1, 2 })]
    [InlineData(false, new[] { 1, 2, 3 })]
    public void GetSpecification_filtre_les_tableaux_de_bord_de_l_utilisateur(bool filterTableauDeBord, int[] attendus)
    {
        // The dashboard ids are null, T1 and T2. When filtering is on, the null dashboard and the
        // user's T1 are kept and only T2 is dropped.
        var workflows = new[] { null, "T1", "T2" }.Select((tdb, i) =>
        {
            var w = Workflow<WorkflowDocument>(i + 1, EStatutWorkflow.AValider, (EWorkflowValidation.Document, EStatutWorkflow.AValider, user.Id));
            w.TableauDeBordId = tdb!;
            return w;
        }).ToList();
        var filter = Filter(AffichageWorkflow.MonWorkflow, Approvisionneur);
        filter.FilterTableauDeBord = filterTableauDeBord;

        Assert.Equal(attendus.Cast<int?>(), Numeros(workflows, filter));
    }

    [Fact]
    public void GetSpecification_Historique_garde_les_workflows_passes_a_une_etape_que_le_role_ne_valide_pas()
    {
        List<AbstractWorkflow> workflows =
        [
            Workflow<WorkflowFournisseur>(1, EStatutWorkflow.AValider, (EWorkflowValidation.Fournisseur_niveau1, EStatutWorkflow.Validee, user.Id), (EWorkflowValidation.Fournisseur_niveau2, EStatutWorkflow.AValider, "autre")),
            Workflow<WorkflowFournisseur>(2, EStatutWorkflow.AValider, (EWorkflowValidation.Fournisseur_niveau1, EStatutWorkflow.AValider, user.Id), (EWorkflowValidation.Fournisseur_niveau2, EStatutWorkflow.AValider, "autre")),
        ];

        // Workflow 1 has passed to supplier level 2, a step the local buyer does not validate, so
        // it is in the history. Workflow 2 is still at level 1 and is not.
        Assert.Equal([1], Numeros(workflows, Filter(AffichageWorkflow.Historique, AcheteurLocal)));
    }

    // étapes des types de workflow des rôles qu'aucun de ces rôles ne valide
    [Fact]
    public void GetEtapesHistorique_donne_les_etapes_des_workflows_du_role_qu_il_ne_valide_pas()
    {
        Assert.Equal([EWorkflowValidation.ContratSousTraitance_niveau2], WorkflowHelper.GetEtapesHistorique([Manager]));
        // Adding the local buyer removes ContratSousTraitance_niveau2, since that step is now
        // validated by one of the roles. Its supplier workflows add Fournisseur_niveau2.
        Assert.Equal([EWorkflowValidation.Fournisseur_niveau2], WorkflowHelper.GetEtapesHistorique([Manager, AcheteurLocal]));
    }
}
