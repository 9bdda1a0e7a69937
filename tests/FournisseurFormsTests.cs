/*
 * Covers supplier view models, form models and their validation, document-state building, the
 * validation comment, the send-request state, anomaly messages and Excel export rows.
 * Fournisseur() builds one open principal supplier with every field filled, a Situation allowing
 * PVR and CST, and an ST/EL/CF classification. Each test changes only the fields it checks.
 * Validation errors come from the statically imported Erreurs and are compared as exact message
 * lists.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models;
using Dravotra.CreSus.Core.Models.Models.Api.Contacts;
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs.Groupes;
using Dravotra.CreSus.Core.Models.Models.Dto.Etablissements;
using Dravotra.CreSus.Core.Models.Models.Dto.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;

using static Dravotra.CreSus.Core.Models.Tests.Validation;

namespace Dravotra.CreSus.Core.Models.Tests;

public class FournisseurFormsTests
{
    /// <summary>
    /// Siren and Nic concatenate into the SIRET 12345678900012. CapitalSocial 10000.456 appears in
    /// the export as 10000.46.
    /// </summary>
    private static Etablissement Fournisseur() => new()
    {
        Nom = "Elec Services", NomGroupe = "Groupe Elec", Siren = "123456789", Nic = "00012", Statut = EStatutEtablissement.Ouvert, Principal = true,
        Agence = "agence-1", Adresse = "1 rue du Port", CodePostal = "69001", Ville = "Lyon", Pays = "France",
        FormeSocialeId = "fs-1", CapitalSocial = 10000.456, LocalisationRCS = "Lyon", SituationId = "sit-1", SousFamilleId = "sf-1",
        Situation = new Situation { Nom = "Actif", CreationPVR = true, CreationCST = true },
        SousFamille = new SousFamille { Code = "CF", Nom = "Courant faible", Famille = new Famille { Code = "EL", Nom = "Electricité", TypeFournisseur = new TypeFournisseur { Code = "ST", Nom = "Sous-traitant" } } },
    };

    /// <summary>
    /// Each call gets a fresh DocumentId. The file name is the type name plus ".pdf", and
    /// TypeDocumentId links the document to its type.
    /// </summary>
    private static DocumentEtablissementLink Document(TypeDocument type, DateTime? validite, DateTime chargement) => new()
    {
        DocumentId = Guid.NewGuid().ToString(), Document = new DocumentAchat { Name = $"{type.Nom}.pdf", TypeDocumentId = type.Id }, Validite = validite, Chargement = chargement,
    };

    /// <summary>
    /// The deleted flag is set on the link, not on the contact.
    /// </summary>
    private static ContactEtablissementLink Contact(string nom, bool signataire, bool contactDocument, bool supprime = false) => new()
    {
        Contact = new Contact { Nom = nom, Prenom = "Paul", Fonction = "Gérant", Email = "paul@elec.fr", Telephone = "0600", Signataire = signataire },
        ContactDocument = contactDocument, Deleted = supprime,
    };

    /// <summary>
    /// Labels read "code - nom". A group lead shows NomGroupe as its name and can create neither
    /// PVR nor CST, and an EnCours supplier can create neither. A blank agency " " still allows PVR
    /// but not CST.
    /// </summary>
    [Theory]
    [InlineData(false, EStatutEtablissement.Ouvert, "agence-1", "Elec Services", true, true)]
    [InlineData(true, EStatutEtablissement.Ouvert, "agence-1", "Groupe Elec", false, false)]
    [InlineData(false, EStatutEtablissement.EnCours, "agence-1", "Elec Services", false, false)]
    [InlineData(false, EStatutEtablissement.Ouvert, " ", "Elec Services", true, false)]
    public void FournisseurViewModel_selon_groupe_statut_et_agence(bool chef, EStatutEtablissement statut, string agence, string nom, bool pvr, bool cst)
    {
        var fournisseur = Fournisseur();
        (fournisseur.IsGroupLead, fournisseur.Statut, fournisseur.Agence) = (chef, statut, agence);

        var vue = new FournisseurViewModel(fournisseur, hasCodeGroupe: false);

        Assert.Equal(("ST - Sous-traitant", "EL - Electricité", "CF - Courant faible"), (vue.Type, vue.Famille, vue.SousFamille));
        Assert.Equal((nom, pvr, cst), (vue.RaisonSociale, vue.CanCreatePVR, vue.CanCreateCST));
    }

    [Fact]
    public void FournisseurViewModel_d_un_fournisseur_sans_sous_famille()
    {
        var fournisseur = Fournisseur();
        // A supplier with no sub-family maps without error: IsEmptySousFamille is true, Famille is
        // null and CommandeMultiples is false.
        fournisseur.SousFamille = null;

        var vue = new FournisseurViewModel(fournisseur, hasCodeGroupe: false);

        Assert.Equal((true, null, false), (vue.IsEmptySousFamille, vue.Famille, vue.CommandeMultiples));
    }

    [Fact]
    public void FournisseurFormModel_valide_les_donnees_du_fournisseur()
    {
        var fournisseur = Fournisseur();
        // A workflow document in AValider makes HasActiveWorkflowDocument true.
        fournisseur.WorkflowDocuments.Add(new WorkflowDocument { Statut = EStatutWorkflow.AValider });
        var form = new FournisseurFormModel { DataFormModel = new FournisseurDataFormModel(fournisseur) };

        Assert.Empty(Erreurs(form));
        Assert.Equal(("12345678900012", true), (form.DataFormModel.Siret, form.DataFormModel.HasActiveWorkflowDocument));
        // Removing the capital yields exactly one message.
        form.DataFormModel.CapitalSocial = null;
        Assert.Equal(["Capital social manquant"], Erreurs(form));
    }

    [Fact]
    public void GroupeFormModel_exige_au_moins_un_fournisseur()
    {
        var groupe = new GroupeFormModel { CodeGroupe = "GE", NomGroup = "Groupe Elec", FournisseurGroupIds = ["etab-1"] };
        Assert.Empty(Erreurs(groupe));

        groupe.FournisseurGroupIds.Clear();
        Assert.Equal(["Un groupe doit avoir au moins un fournisseur."], Erreurs(groupe));
    }

    [Fact]
    public void ContactMapper_donne_les_contacts_actifs_a_valider()
    {
        var fournisseur = Fournisseur();
        // The deleted contact is left out and the order of the rest is kept. Signataire comes from
        // the contact and ContactDocument from the link. The mapper is an expression, so it is
        // compiled before being called.
        fournisseur.ContactEtablissementLinks = [Contact("Durand", true, false), Contact("Ancien", false, false, supprime: true), Contact("Petit", false, true)];

        var contacts = new ContactMapper().Mapper.Compile()(fournisseur).Contacts;

        Assert.Equal([("Durand", true, false), ("Petit", false, true)], contacts.Select(c => (c.Nom, c.Signataire, c.ContactDocument)));
        Assert.Empty(Erreurs(contacts[0]));
        contacts[0].Email = "";
        Assert.Equal(["L'email est manquant"], Erreurs(contacts[0]));
    }

    [Fact]
    public void Build_donne_l_etat_et_les_champs_du_dernier_document_de_chaque_type()
    {
        var date = new DateTime(2025, 1, 31);
        var kbis = new TypeDocument { Nom = "Kbis" };
        // The three extra fields are typed STRING, DATETIME and DOUBLE, in that order; the values
        // zipped below follow the same order.
        kbis.ChampComplementaireDocuments = [new() { TypeChamp = ETypeChampDocument.STRING }, new() { TypeChamp = ETypeChampDocument.DATETIME }, new() { TypeChamp = ETypeChampDocument.DOUBLE }];
        var (urssaf, rib) = (new TypeDocument { Nom = "Urssaf" }, new TypeDocument { Nom = "RIB" });
        // This Kbis link has the later Chargement, 2025-02-01 against 2024-01-01. It is the one
        // expected in the result, even though the older link has an expired validity.
        var dernier = Document(kbis, DateTime.Now.AddDays(30), new DateTime(2025, 2, 1));
        dernier.Statut = EStatutDocumentFournisseur.EnCours;
        // The date field is stored as its Ticks string and is expected to parse back to the same
        // DateTime; "10000" parses to 10000d.
        dernier.Document!.ValeurChampComplementaires = kbis.ChampComplementaireDocuments.Zip(["Lyon", date.Ticks.ToString(), "10000"],
            (champ, valeur) => new ValeurChampComplementaire { IdChampComplementaireDocument = champ.Id, Valeur = valeur }).ToList();
        List<DocumentEtablissementLink> liens = [Document(kbis, DateTime.Now.AddDays(-10), new DateTime(2024, 1, 1)), dernier, Document(urssaf, DateTime.Now.AddDays(-1), date)];

        // One model per type, in the order of the type list. Kbis is valid for 30 more days, so
        // "Valide". Urssaf expired yesterday, so "Dépassé". RIB has no link, so "Absent". The
        // EnCours status of the latest Kbis sets WorkflowData.IsWorkflow.
        var documents = DocumentFournisseurFormModel.Build(liens, [kbis, urssaf, rib]).ToList();

        Assert.Equal(["Valide", "Dépassé", "Absent"], documents.Select(d => StateDocumentHelper.GetStateSingleDocuemnt(d.DocumentState)));
        Assert.Equal((dernier.DocumentId, "Kbis.pdf", true), (documents[0].DocumentId, documents[0].DocumentName, documents[0].WorkflowData.IsWorkflow));
        var champs = documents[0].ChampComplementaires;
        Assert.Equal(("Lyon", date, 10000d), (champs[0].ValueString, champs[1].ValueDateTime, champs[2].ValueDouble));
        // GetValue turns each field back into the same strings it was read from.
        Assert.Equal(["Lyon", date.Ticks.ToString(), "10000"], champs.Select(c => c.GetValue()));
    }

    [Fact]
    public void BuildCommentaireValidation_resume_les_documents_refuses_et_valides()
    {
        // RIB is not in a workflow and is left out of the text. Urssaf has IsRefus and IsValid
        // both set and is written as refused, followed by its comment. Kbis is written as
        // validated, followed by its date as dd/MM/yyyy. Every line ends with \n.
        var liste = new ListDocumentFournisseurFormModel
        {
            Documents =
            [
                new() { DocumentTypeName = "Urssaf", WorkflowData = { IsWorkflow = true, IsValid = true, IsRefus = true, Commentaire = "Illisible" } },
                new() { DocumentTypeName = "RIB", WorkflowData = { IsWorkflow = false, IsValid = true } },
                new() { DocumentTypeName = "Kbis", DateValidite = new DateTime(2026, 1, 31), WorkflowData = { IsWorkflow = true, IsValid = true } },
            ],
        };

        Assert.Equal($"Document Urssaf : refusé\nIllisible\nDocument Kbis : validé\nDate de validité : {new DateTime(2026, 1, 31):dd/MM/yyyy}\n", liste.BuildCommentaireValidation());
    }

    [Theory]
    [InlineData(ETypeDemandeDocument.Manuelle, true, "Martin Alice")]
    [InlineData(ETypeDemandeDocument.Alerte, true, "Alerte Kbis")]
    [InlineData(null, false, "Inconnu")]
    public void EtatEnvoiDocumentViewModel_donne_le_demandeur_de_l_envoi(ETypeDemandeDocument? type, bool envoi, string demandeur)
    {
        // The null row passes a null demand, which is expected to give HasEnvoi false, "Inconnu"
        // and type Inconnu. A manual request names the creator as "Nom Prenom", and an alert
        // request gives its AlerteOrigin.
        var demande = type is null ? null : new DemandeDocumentFournisseur
        {
            TypeDemandeDocument = type.Value, AlerteOrigin = "Alerte Kbis", Createur = new Utilisateur { Nom = "Martin", Prenom = "Alice" },
        };

        var etat = new EtatEnvoiDocumentViewModel(demande!, null);

        Assert.Equal((envoi, demandeur, type ?? ETypeDemandeDocument.Inconnu), (etat.HasEnvoi, etat.Demandeur, etat.TypeDemandeDocument));
    }

    [Fact]
    public void InfosDocumentsEtablissement_signale_les_documents_a_champs_en_anomalie()
    {
        // A null day count gives today's date; RIB's Validite is then cleared explicitly.
        static InfoItemDocumentEtablissement Item(string type, int? jours, bool rempli) => new()
        {
            TypeDocument = type, Validite = DateTime.UtcNow.AddDays(jours ?? 0), Champs = [new() { Description = "Capital", Hashtag = "#capital", HasValue = rempli }],
        };
        // Urssaf is expired but filled, Kbis is unexpired but empty, RIB has no validity, and
        // Assurance is unexpired and filled. Only Assurance raises no anomaly.
        var infos = new InfosDocumentsEtablissement { InfoDocuments = [Item("Urssaf", -2, true), Item("Kbis", 5, false), Item("RIB", null, false), Item("Assurance", 5, true)] };
        infos.InfoDocuments[2].Validite = null;

        Assert.True(infos.HasProblemDocWithChamp());
        // The message lists Kbis, RIB, Urssaf, not the list order. The slice skips the first line
        // of the message.
        Assert.Equal([" - Kbis.", " --- Capital (#capital) : Champ non remplit", " - RIB.", " --- Capital (#capital) : Document manquant", " - Urssaf.",
            " --- Capital (#capital) : Document dépassé"], infos.BuildProblemDocWithChampMsg().Split(Environment.NewLine)[1..7]);
        // Only Assurance remains, so no anomaly is left.
        infos.InfoDocuments.RemoveRange(0, 3);
        Assert.False(infos.HasProblemDocWithChamp());
    }

    [Fact]
    public void ExportExcelFournisseurMapper_donne_une_ligne_par_type_de_document()
    {
        var fournisseur = Fournisseur();
        var (kbis, rib) = (new TypeDocument { Nom = "Kbis" }, new TypeDocument { Nom = "RIB" });
        var famille = fournisseur.SousFamille!.Famille!;
        // Kbis is required both by the supplier type and by the family, yet the export holds a
        // single Kbis row, so a type listed twice gives one row.
        famille.TypeFournisseur!.TypeDocumentTypeFournisseurLinks.Add(new() { TypeDocument = kbis });
        famille.TypeDocumentFamilleLinks = [new() { TypeDocument = kbis }, new() { TypeDocument = rib }];
        fournisseur.Documents.Add(Document(kbis, new DateTime(2026, 1, 31), new DateTime(2025, 2, 1)));
        fournisseur.ContactEtablissementLinks = [Contact("Durand", true, false), Contact("Petit", false, true)];
        fournisseur.EtatEnvoiDocument.HasEnvoi = true;

        var lignes = ExportExcelFournisseurMapper.Build(fournisseur).ToList();

        // RIB has no document, so its dates are empty and its state is "Manquant".
        Assert.Equal([("Kbis", $"{new DateTime(2026, 1, 31):dd/MM/yyyy}", $"{new DateTime(2025, 2, 1):dd/MM/yyyy}", "Validé"), ("RIB", "", "", "Manquant")],
            lignes.Select(l => (l.NomDocument, l.DateValiditeDocument, l.DateChargementDocument, l.EtatDocument)));
        var ligne = lignes[0];
        // A principal supplier gives "oui", and 10000.456 is rounded to 10000.46. HasEnvoi gives
        // "Demande effectué".
        Assert.Equal(("oui", 10000.46.ToString(), "Ouvert", "Demande effectué"), (ligne.EtablissementPrincipal, ligne.CapitalSocial, ligne.Statut, ligne.EtatDemandeDocument));
        // Each contact is written as "Nom Prenom/Fonction/Email/Telephone"; Trim removes the
        // surrounding whitespace.
        Assert.Equal(("Durand Paul/Gérant/paul@elec.fr/0600", "Petit Paul/Gérant/paul@elec.fr/0600"), (ligne.Signataire!.Trim(), ligne.ContactDocument!.Trim()));
    }

    [Fact]
    public void ExportExcelFournisseurMapper_sans_type_de_document_donne_une_seule_ligne()
    {
        // With no required document type there is still one row. Its NomDocument is null, and
        // since HasEnvoi is unset the request state is "Aucune demande".
        var ligne = Assert.Single(ExportExcelFournisseurMapper.Build(Fournisseur()));

        Assert.Equal(("Elec Services", null, "Aucune demande"), (ligne.RaisonSociale, ligne.NomDocument, ligne.EtatDemandeDocument));
    }
}
