/*
 * Tests the alert models. An AlerteFormModel is built from an Alerte entity and checked with
 * TryValidate through the shared Erreurs helper. Each condition type is rebuilt from the form's
 * condition data. GestionAlerteFilterData specifications are applied with Liste.Appliquer to
 * filter and sort alerts. AlerteViewModel describes an alert, and the ContextBot classes fill
 * hashtag lists. The Alerte and Formulaire builders supply the data; each test creates and changes
 * its own objects, so no state passes between tests.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Api.Alertes;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Alertes;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Newtonsoft.Json;

using static Dravotra.CreSus.Core.Models.Tests.Validation;

namespace Dravotra.CreSus.Core.Models.Tests;

public class AlertesTests
{
    /// <summary>
    /// Sets name, subject, message, mail sending, all supplier types and a single role serialised
    /// as a JSON array, so callers only choose the condition and the name and then mutate the
    /// returned entity.
    /// </summary>
    private static Alerte Alerte(AbstractCondition condition, string nom = "Alerte") => new()
    {
        Nom = nom, Subject = "Objet", Message = "Message", Condition = condition,
        TypeSender = EAlerteTypeSender.Mail, AllTypeFournisseur = true, RoleJson = "[\"RManagerCreSus\"]",
    };

    // Formulaire valide tel que le modal l'envoie pour une condition du type donné
    private static AlerteFormModel Formulaire(Type typeCondition) => new()
    {
        Nom = "Alerte", Objet = "Objet", Message = "Message", NoCondition = true, AllModels = true,
        TypeSenderInt = (int)EAlerteTypeSender.Mail, TypeCondition = typeCondition.FullName!, Roles = ["RManagerCreSus"],
    };

    [Fact]
    public void AlerteFormModel_reprend_l_alerte_et_TryValidate_signale_l_objet_vide()
    {
        // Extra recipients are stored as a JSON array and users through AlerteUserLink; the form
        // is expected to join the mails with ";" and expose each linked user as a recipient.
        var alerte = Alerte(new ConditionChangementStatutFournisseur { AncientStatut = EStatutEtablissement.EnCours, NouveauStatut = EStatutEtablissement.Ouvert });
        alerte.OtherDestinataireJson = "[\"a@societe.fr\",\"b@societe.fr\"]";
        var utilisateur = new Utilisateur { Nom = "Durand", Prenom = "Léa", Email = "lea@societe.fr" };
        alerte.AlerteUserLinks.Add(new AlerteUserLink { Utilisateur = utilisateur, UtilisateurId = utilisateur.Id });

        var formulaire = new AlerteFormModel(alerte);
        Assert.Empty(Erreurs(formulaire));

        Assert.Equal("a@societe.fr;b@societe.fr", formulaire.OtherMail);
        Assert.Equal("lea@societe.fr", Assert.Single(formulaire.Destinataires).Email);

        // Clearing only the subject yields exactly one message, which shows that every other value
        // copied from the entity passed validation.
        formulaire.Objet = "";
        Assert.Equal(["L'objet du message n'est pas renseigné"], Erreurs(formulaire));
    }

    /// <summary>
    /// One instance per condition type, including null old or new statuses and a
    /// default-constructed PV condition, so the round trip below also covers unset values.
    /// </summary>
    public static TheoryData<AbstractCondition> Conditions => new()
    {
        new ConditionChangementStatutFournisseur { AncientStatut = null, NouveauStatut = EStatutEtablissement.Ouvert },
        new ConditionChangementStatutContratSousTraitance { AncientStatut = EStatutContratSousTraitance.Avalider, NouveauStatut = null },
        new ConditionValiditeDocumentEtablissement { Echance = 15, Depasse = false },
        new ConditionEvaluation { Inacceptable = false, Pourcentage = 60 },
        new ConditionWorkflow { Condition = EConditionWorkflow.DocumentFournisseurRefuse },
        new ConditionCreationPvRecette(),
    };

    [Theory]
    [MemberData(nameof(Conditions))]
    public void Builder_reconstruit_la_condition_depuis_le_formulaire(AbstractCondition condition)
    {
        // Round trip: a fresh instance of the condition's runtime type is filled by Builder from
        // the form's condition data.
        var formulaire = new AlerteFormModel(Alerte(condition));

        var reconstruite = (AbstractCondition)Activator.CreateInstance(condition.GetType())!;
        reconstruite.Builder(formulaire.Condition);
        // Id and Creation are copied from the original before comparing, so only the values
        // carried through the form decide the JSON comparison.
        reconstruite.Id = condition.Id;
        reconstruite.Creation = condition.Creation;

        Assert.Equal(condition.GetType().FullName, formulaire.TypeCondition);
        // Comparing the two JSON strings checks every serialised property at once instead of one
        // assertion per field.
        Assert.Equal(JsonConvert.SerializeObject(condition), JsonConvert.SerializeObject(reconstruite));
    }

    /// <summary>
    /// A null expectation means no error at all; otherwise there must be exactly one error
    /// containing the given fragment, so cases name a keyword rather than the full message.
    /// </summary>
    private static void AssertErreur(string? erreur, AlerteFormModel formulaire)
    {
        var erreurs = Erreurs(formulaire);
        if (erreur is null) Assert.Empty(erreurs);
        else Assert.Contains(erreur, Assert.Single(erreurs));
    }

    // Seul le type de condition choisi est contrôlé ; -1 = « tous les statuts » ; « nouveau » sert aussi de jours / pourcentage
    [Theory]
    [InlineData(typeof(ConditionChangementStatutFournisseur), 1, 1, false, "statuts")]
    [InlineData(typeof(ConditionChangementStatutFournisseur), -1, -1, false, null)]
    [InlineData(typeof(ConditionChangementStatutContratSousTraitance), 2, 2, false, "statuts")]
    [InlineData(typeof(ConditionChangementStatutContratSousTraitance), -1, -1, false, null)]
    [InlineData(typeof(ConditionWorkflow), 1, 1, false, null)]
    [InlineData(typeof(ConditionValiditeDocumentEtablissement), 0, -1, false, "jours")]
    [InlineData(typeof(ConditionValiditeDocumentEtablissement), 0, -1, true, null)]
    [InlineData(typeof(ConditionEvaluation), 0, 101, false, "pourcentage")]
    [InlineData(typeof(ConditionEvaluation), 0, 101, true, null)]
    public void TryValidate_controle_la_condition_selon_son_type(Type typeCondition, int ancien, int nouveau, bool sansSeuil, string? erreur)
    {
        // Every condition field is fed from the same three inputs, so only the type named in
        // TypeCondition decides what is checked: 1,1 fails as identical statuses for a status
        // condition but passes for ConditionWorkflow, -1 days fails unless the overdue flag is
        // set, and 101 fails as a percentage unless EvaluationInacceptable is true.
        var formulaire = Formulaire(typeCondition);
        formulaire.Condition = new ConditionFormData
        {
            AncienStatutEtablissement = ancien, NouveauStatutEtablissement = nouveau,
            AncienStatutContratSousTraitance = ancien, NouveauStatutContratSousTraitance = nouveau,
            DepasseValiditeDocumentFournisseure = sansSeuil, JoursEcheanceValiditeDocumentFournisseure = nouveau,
            EvaluationInacceptable = sansSeuil, PourcentageNiveauEvaluation = nouveau,
        };

        AssertErreur(erreur, formulaire);
    }

    [Theory]
    [InlineData(typeof(ConditionChangementStatutFournisseur), null, null, "destinataires")]
    [InlineData(typeof(ConditionWorkflow), null, null, null)]
    [InlineData(typeof(ConditionChangementStatutFournisseur), "a@societe.fr; b.c@societe.com", null, null)]
    [InlineData(typeof(ConditionChangementStatutFournisseur), "a@societe", null, "email")]
    [InlineData(typeof(ConditionChangementStatutFournisseur), null, "RLecteurCreSus", "rôle agence")]
    [InlineData(typeof(ConditionChangementStatutFournisseur), null, "RAcheteurLocalCreSus", null)]
    public void TryValidate_controle_les_destinataires(Type typeCondition, string? autresMails, string? roleAgence, string? erreur)
    {
        var formulaire = Formulaire(typeCondition);
        // The null-forgiving operator lets a case pass null for OtherMail. With no role, agency or
        // extra mail, the supplier status condition reports missing recipients, while the workflow
        // condition does not.
        formulaire.OtherMail = autresMails!;
        formulaire.Roles = roleAgence is null ? [] : [roleAgence];
        // A role only comes with the agency AG1, so the agency role check runs: the reader role is
        // rejected and the local buyer role accepted. Mails separated by "; " with a space pass,
        // and an address without a domain suffix is rejected.
        formulaire.DestinataireAgences = roleAgence is null ? [] : ["AG1"];

        AssertErreur(erreur, formulaire);
    }

    [Fact]
    public void GetSpecification_garde_les_alertes_meres_non_supprimees_de_l_agence_et_les_trie()
    {
        var condition = new ConditionCreationPvRecette();
        List<Alerte> alertes =
        [
            Alerte(condition, "Beta"), Alerte(condition, "Alpha"), Alerte(condition, "Gamma"),
            Alerte(condition, "Supprimée"), Alerte(condition, "Fille"), Alerte(condition, "Autre agence"),
        ];
        // Beta matches AG1 among several agencies. Alpha and Gamma keep the builder's default
        // agency filter and are still kept.
        alertes[0].AgencesFilter = "AG0,AG1";
        // Alpha has no condition but must still be kept, and AlerteViewModel must still build its
        // title.
        alertes[1].Condition = null!;
        alertes[3].Deleted = true;
        // A child alert (AlerteMereId set) is excluded, as is the deleted one.
        alertes[4].AlerteMereId = alertes[0].Id;
        // AG12 contains the text AG1, yet this alert must be excluded, so agencies are matched as
        // whole codes, not substrings.
        alertes[5].AgencesFilter = "AG2,AG12";

        // "Intitule desc" both sets IsDescending and sorts by name: Gamma, Beta, Alpha.
        var specification = new GestionAlerteFilterData { Agences = ["AG1"], OrderedBy = "Intitule desc" }.GetSpecification();

        var noms = Liste.Appliquer(alertes, specification).Select(a => new AlerteViewModel(a).Intitule).ToList();
        Assert.True(specification.IsDescending);
        Assert.Equal(["Gamma", "Beta", "Alpha"], noms);
    }

    [Fact]
    public void AlerteViewModel_decrit_l_alerte_et_le_detail_de_sa_condition()
    {
        var alerte = Alerte(new ConditionValiditeDocumentEtablissement { Echance = 15 });
        // Combined sender flags are expected to be listed as "Mail, Notification".
        alerte.TypeSender = EAlerteTypeSender.Mail | EAlerteTypeSender.Notification;
        alerte.Frequence = 7;
        alerte.ContactFournisseur = true;
        alerte.OtherDestinataireJson = "[\"a@societe.fr\"]";
        // With AllTypeFournisseur false, the supplier text comes from the names in
        // AlerteFilterLinks.
        alerte.AllTypeFournisseur = false;
        alerte.AlerteFilterLinks.Add(new AlerteFilterLink { TypeFournisseurId = "t", TypeFournisseur = new TypeFournisseur { Nom = "Sous-traitant" } });

        var vue = new AlerteViewModel(alerte);

        Assert.Equal("Validité de document fournisseur", vue.Type);
        Assert.StartsWith("Cette alerte est envoyé quand la date de validité", vue.Details);
        Assert.Equal("Echéance de 15 jours", vue.Condition);
        // Recipients are listed in order: Manager from the role, then the supplier contact, then
        // the extra mails. An alert with no creator shows "Système".
        Assert.Equal("Manager, Contact fournisseur, a@societe.fr", vue.Destinataires);
        Assert.Equal("Sous-traitant", vue.Fournisseurs);
        Assert.Equal("Mail, Notification", vue.Envoi);
        Assert.Equal("7 jours", vue.Frequence);
        Assert.Equal("Système", vue.Createur);
    }

    [Fact]
    public void AlerteViewModel_d_une_condition_workflow_prend_le_detail_de_l_evenement()
    {
        // For a workflow condition, the condition text and details come from the workflow event,
        // and Valideurs is added after Manager in the recipients.
        var vue = new AlerteViewModel(Alerte(new ConditionWorkflow { Condition = EConditionWorkflow.CreationFournisseurAValiderN2 }));

        Assert.Equal("Création fournisseur à valider niveau 2", vue.Condition);
        Assert.StartsWith("Cette alerte est envoyée aux valideurs", vue.Details);
        Assert.Equal("Manager, Valideurs", vue.Destinataires);
    }

    [Fact]
    public void GetSharpDatas_remplit_les_hashtags_de_chaque_condition()
    {
        var createur = new Utilisateur { Nom = "Doe", Prenom = "John" };
        var alpha = new Etablissement { Nom = "Société Alpha" };
        var pv = new PvRecette { Etablissement = alpha, NumBu = "04654", Numero = 1, ExamenTravaux = new DateTime(2024, 3, 27), Createur = createur };
        pv.PvRecetteCommandeLinks.Add(new PvRecetteCommandeLink { Commande = new Commande { Numero = "CD0475" } });

        // Each GetSharpDatas returns lists keyed by hashtag. Suppliers give their name, and
        // contracts give "number - supplier name".
        Assert.Equal(["Société Alpha"], ContextBotConditionChangementStatutFournisseur.GetSharpDatas([alpha])["#listefournisseurs"]);
        Assert.Equal(["12 - Société Alpha"], ContextBotConditionChangementStatutContratSousTraitance.GetSharpDatas([new ContratSousTraitance { Numero = 12, Etablissement = alpha }])["#listecontrats"]);
        // A PV line joins supplier name, "n°PV - BU - number", the exam date as dd/MM/yyyy and the
        // creator as Nom then Prenom. The date is formatted in the test with the same pattern so
        // both sides agree.
        Assert.Equal([$"Société Alpha, n°PV - 04654 - 1, en date du {new DateTime(2024, 3, 27):dd/MM/yyyy}, réalisé par Doe John"], ContextBotConditionEvaluation.GetSharpDatas([pv])["#listePVfournisseurs"]);
        // The PV creation condition takes a single PV rather than a list and exposes its order
        // numbers and creator under separate hashtags.
        var donneesPv = ContextBotConditionCreationPvRecette.GetSharpDatas(pv);
        Assert.Equal(["CD0475"], donneesPv["#commandes"]);
        Assert.Equal(["Doe John"], donneesPv["#createur"]);
    }
}
