/*
 * Tests shared helpers. TryValidate is run on IValidable forms, covering data-annotation rules and
 * [RequiredSubObject] members typed as a class, as the interface or as a list. The tests also
 * cover CheckResponse error collection, the string and cloning extensions, enum ordering by
 * priority attribute, AuthorizedFor with UserRight.HasRight, and ProjectVersion.
 * DonneesFournisseur supplies supplier data whose only possible fault is the raison sociale.
 */
using System.Reflection;
using Dravotra.CreSus.Core.Models.Attributes;
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models;
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Dto;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.FormDatas;

namespace Dravotra.CreSus.Core.Models.Tests;

public class CommunsTests
{
    /// <summary>
    /// Every field except RaisonSociale gets a valid value, so passing null produces exactly one
    /// error. The null-forgiving operator allows that null.
    /// </summary>
    private static FournisseurDataFormModel DonneesFournisseur(string? raisonSociale) => new()
    {
        RaisonSociale = raisonSociale!, Adresse = "1 rue Haute", CodePostal = "75001", Ville = "Paris", Pays = "France",
        Siren = "123456789", IdSousFamille = "sf1", SituationId = "s1", FormeSocialeId = "fs1", CapitalSocial = 10000, LocalisationRCS = "Paris",
    };

    // Formulaire portant une liste de sous-objets validés un à un
    private class LotFournisseurs : IValidable
    {
        /// <summary>
        /// Each list element is validated separately, so two invalid suppliers give two identical
        /// messages while the valid one adds none.
        /// </summary>
        [RequiredSubObject]
        public List<FournisseurDataFormModel> Fournisseurs { get; set; } = [];
    }

    [Theory]
    [InlineData("Alpha", true)]
    [InlineData(null, false)]
    public void TryValidate_valide_le_sous_objet_marque(string? raisonSociale, bool valide)
    {
        var formulaire = new FournisseurFormModel { DataFormModel = DonneesFournisseur(raisonSociale) };

        // The nested form's message appears as is in the outer form's error list, with no prefix
        // naming the sub-object.
        Assert.Equal(valide, formulaire.TryValidate(out var erreurs));
        Assert.Equal(valide ? [] : ["Raison sociale manquante"], erreurs.Select(e => e.ErrorMessage));
    }

    [Fact]
    public void TryValidate_valide_chaque_element_d_une_liste_marquee()
    {
        var lot = new LotFournisseurs { Fournisseurs = [DonneesFournisseur("Alpha"), DonneesFournisseur(null), DonneesFournisseur(null)] };

        Assert.False(lot.TryValidate(out var erreurs));
        Assert.Equal(["Raison sociale manquante", "Raison sociale manquante"], erreurs.Select(e => e.ErrorMessage));
    }

    // Formulaire qui porte une règle de plage et un sous-objet déclaré du type IValidable
    private class Envoi : IValidable
    {
        [System.ComponentModel.DataAnnotations.Range(1, 10, ErrorMessage = "Quantité hors limites")]
        public int Quantite { get; set; } = 1;
        /// <summary>
        /// Declared as the interface, so the test shows validation descends by the value's runtime
        /// type rather than the property type.
        /// </summary>
        [RequiredSubObject]
        public IValidable Fournisseur { get; set; } = DonneesFournisseur("Alpha");
    }

    [Fact]
    public void TryValidate_applique_toutes_les_regles_et_valide_le_sous_objet_declare_IValidable()
    {
        Assert.True(new Envoi().TryValidate(out _));
        // Quantite 0 lies below the 1–10 range and gives only the range message, while the default
        // sub-object stays valid.
        Assert.Equal(["Quantité hors limites"], Validation.Erreurs(new Envoi { Quantite = 0 }));
        Assert.Equal(["Raison sociale manquante"], Validation.Erreurs(new Envoi { Fournisseur = DonneesFournisseur(null) }));
    }

    [Fact]
    public void ExportGLXFormModel_refuse_une_periode_inversee_et_l_absence_d_agence()
    {
        var formulaire = new ExportGLXFormModel { AgenceIds = ["AG1"] };
        // The default Start and End pass with one agency.
        Assert.True(formulaire.TryValidate(out _));

        formulaire.AgenceIds = null!;
        formulaire.End = formulaire.Start.AddDays(-1);
        // Null agencies and an end one day before the start must give two separate errors, one per
        // rule.
        Assert.False(formulaire.TryValidate(out var erreurs));
        Assert.Equal(2, erreurs.Count);
    }

    [Fact]
    public void CheckResponse_ignore_les_erreurs_vides_et_les_affiche_ligne_a_ligne()
    {
        var reponse = new CheckResponse();
        // A whitespace-only message is ignored, so Valid stays true.
        reponse.AddError(" ");
        Assert.True(reponse.Valid);

        reponse.AddError("Siret manquant");
        reponse.AddError("Contrat expiré");
        Assert.False(reponse.Valid);
        // ShowError ends every message with a newline, so splitting leaves a trailing empty
        // string.
        Assert.Equal(["Siret manquant", "Contrat expiré", ""], reponse.ShowError().Split(Environment.NewLine));
    }

    [Theory]
    [InlineData("  Société ALPHA ", "alpha", true)]
    [InlineData("Société Alpha", " BETA", false)]
    [InlineData("Société Alpha", null, true)]
    public void NormalizedContains_ignore_casse_et_espaces(string texte, string? recherche, bool attendu)
    {
        // Leading and trailing spaces and letter case are ignored on both sides, and a null search
        // term counts as contained.
        Assert.Equal(attendu, texte.NormalizedContains(recherche));
    }

    [Fact]
    public void CloneFromJsonSerialisation_donne_une_copie_independante()
    {
        var original = new UserFormData { Nom = "Durand", TableauDeBords = ["tdb1"] };

        var copie = original.CloneFromJsonSerialisation();
        // Adding to the copy's list must leave the original's list at one item, so the list itself
        // was duplicated.
        copie.TableauDeBords.Add("tdb2");

        Assert.Equal("Durand", copie.Nom);
        Assert.Equal(["tdb1"], original.TableauDeBords);
    }

    [Fact]
    public void OrderedByEnumPriority_suit_les_priorites_et_exige_l_attribut()
    {
        ERoleCreSus[] roles = [ERoleCreSus.AdministrateurAgence, ERoleCreSus.PasAcces, ERoleCreSus.AcheteurLocal];

        // Roles are reordered by their priority attribute: PasAcces, then AcheteurLocal, then
        // AdministrateurAgence.
        Assert.Equal([ERoleCreSus.PasAcces, ERoleCreSus.AcheteurLocal, ERoleCreSus.AdministrateurAgence], roles.OrderedByEnumPriority());
        // ToList forces enumeration inside the lambda, so the error for an enum without priority
        // attributes is raised within Assert.Throws even if ordering is deferred. It is expected
        // as InvalidOperationException wrapping CustomAttributeFormatException.
        var erreur = Assert.Throws<InvalidOperationException>(() => new[] { ERolePortail.Admin, ERolePortail.Lecteur }.OrderedByEnumPriority().ToList());
        Assert.IsType<CustomAttributeFormatException>(erreur.InnerException);
    }

    [AuthorizedFor(EDroitCreSus.TableauDeBord_IgnoreLimits)]
    private static void ActionProtegee() { }

    [Fact]
    public void AuthorizedFor_porte_des_droits_que_HasRight_verifie()
    {
        // NonPublic | Static is required because the method is private and static.
        var attribut = typeof(CommunsTests).GetMethod(nameof(ActionProtegee), BindingFlags.NonPublic | BindingFlags.Static)!.GetCustomAttribute<AuthorizedForAttribute>()!;
        var utilisateur = new UserRight { Droits = [EDroitCreSus.TableauDeBord_IgnoreLimits] };

        Assert.True(utilisateur.HasRight(Assert.Single(attribut.Rights)));
        // A default UserRight holds no rights, so the same right is refused.
        Assert.False(new UserRight().HasRight(attribut.Rights[0]));
    }

    [Fact]
    public void ProjectVersion_lit_la_version_de_l_application()
    {
        var version = new ProjectVersion("CreSus");

        // The version must be three dot-separated numbers.
        Assert.Matches(@"^\d+\.\d+\.\d+$", version.Version);
    }
}
