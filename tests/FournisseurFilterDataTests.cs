/*
 * Checks the query specifications built by FournisseurFilterData and GroupeFournisseurFilterData
 * against in-memory Etablissement lists. The helpers build principal establishments with a full
 * type, family and sub-family chain. Noms applies a specification through Liste.Appliquer and
 * returns the names in result order. Each expected list therefore fixes both which rows are
 * filtered out and how the kept rows are sorted.
 */
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs.Groupes;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Tests;

public class FournisseurFilterDataTests
{
    /// <summary>
    /// Every establishment built here is principal; a test that needs a secondary one sets
    /// Principal to false afterwards. SousFamilleId is copied so that filters by sub-family id can
    /// match.
    /// </summary>
    private static Etablissement Fournisseur(string nom, string siren, EStatutEtablissement statut, SousFamille sousFamille) => new()
    {
        Nom = nom,
        Siren = siren,
        Statut = statut,
        Principal = true,
        SousFamille = sousFamille,
        SousFamilleId = sousFamille.Id,
    };

    /// <summary>
    /// Each code is the first two letters upper-cased, for example "Courant faible" gives "CO". An
    /// argument shorter than two characters makes the range slice throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static SousFamille SousFamille(string type, string famille, string sousFamille)
    {
        var t = new TypeFournisseur { Code = type[..2].ToUpper(), Nom = type };
        var f = new Famille { Code = famille[..2].ToUpper(), Nom = famille, TypeFournisseur = t, IdTypeFournisseur = t.Id };
        return new SousFamille { Code = sousFamille[..2].ToUpper(), Nom = sousFamille, Famille = f, FamilleId = f.Id };
    }

    internal static readonly SousFamille Elec = SousFamille("Sous-traitant", "Electricité", "Courant faible");

    private static List<string> Noms(IEnumerable<Etablissement> fournisseurs, Nabu.Data.Querying.Specification<Etablissement> specification)
        => Liste.Appliquer(fournisseurs, specification).Select(e => e.Nom).ToList();

    [Fact]
    public void GetSpecification_garde_les_fournisseurs_du_filtre_et_les_trie()
    {
        var type = new TypeFournisseur { Code = "ST", Nom = "Sous-traitant" };
        var famille = new Famille { Code = "EL", Nom = "Electricité", TypeFournisseur = type, IdTypeFournisseur = type.Id };
        var sousFamille = new SousFamille { Code = "CF", Nom = "Courant faible", Famille = famille, FamilleId = famille.Id };
        var autre = new SousFamille { Code = "CV", Nom = "Chauffage", Famille = famille, FamilleId = famille.Id };
        List<Etablissement> fournisseurs =
        [
            Fournisseur("Zeta Elec", "300", EStatutEtablissement.Ouvert, sousFamille),
            Fournisseur("Alpha Elec", "100", EStatutEtablissement.EnCours, sousFamille),
            Fournisseur("Beta Chauffage", "200", EStatutEtablissement.Ouvert, autre),
        ];
        // The deleted establishment is open, principal and in the filtered sub-family, so only its
        // Deleted flag can keep it out of the result.
        fournisseurs.Add(Fournisseur("Supprimé", "400", EStatutEtablissement.Ouvert, sousFamille));
        fournisseurs[^1].Deleted = true;

        // Beta Chauffage drops out because of its sub-family id, and the deleted row drops out as
        // well. With no Statuts set, both Ouvert and EnCours rows stay, and RaisonSociale ordering
        // puts Alpha before Zeta.
        var filter = new FournisseurFilterData { SousFamillePrincipales = [sousFamille.Id], OrderedBy = "RaisonSociale" };
        var specification = filter.GetSpecification();

        Assert.Equal(["Alpha Elec", "Zeta Elec"], Noms(fournisseurs, specification));
    }

    [Fact]
    public void GetSpecificationExcel_garde_les_etablissements_secondaires_tries_par_siren()
    {
        // Siège has SIREN 200 and Secondaire has 100, which matches the expected Excel order
        // Secondaire then Siège.
        var siege = Fournisseur("Siège", "200", EStatutEtablissement.Ouvert, Elec);
        var secondaire = Fournisseur("Secondaire", "100", EStatutEtablissement.Ouvert, Elec);
        secondaire.Principal = false;
        var membre = Fournisseur("Membre de groupe", "050", EStatutEtablissement.Ouvert, Elec);
        membre.CodeGroupe = "GRP";
        var fournisseurs = new[] { siege, secondaire, membre };

        // The group member, although open and principal, appears in neither result. The standard
        // specification also drops the non-principal establishment.
        var filter = new FournisseurFilterData { OrderedBy = "RaisonSociale" };

        Assert.Equal(["Secondaire", "Siège"], Noms(fournisseurs, filter.GetSpecificationExcel()));
        Assert.Equal(["Siège"], Noms(fournisseurs, filter.GetSpecification()));
    }

    [Fact]
    public void GetSpecification_recherche_multicritere_remplace_les_filtres_de_champ()
    {
        var chauffage = SousFamille("Prestataire", "Chauffage", "Chaudières");
        var alpha = Fournisseur("Alpha", "100", EStatutEtablissement.EnCours, Elec);
        var beta = Fournisseur("Beta", "200", EStatutEtablissement.Ouvert, chauffage);
        (beta.CodeGroupe, beta.IsGroupLead, beta.NumEproc, beta.NumOperis) = ("GRP", true, "", "");
        var fournisseurs = new[] { alpha, beta };

        // " ELEC " is matched despite its spaces and case, here against Alpha's family name
        // "Electricité". Alpha is EnCours and is not named Beta, so its presence shows that
        // Statuts and RaisonSociale are ignored while a multi-criteria search is set.
        var filter = new FournisseurFilterData { RechercheMultiCritere = " ELEC ", Statuts = [EStatutEtablissement.Ouvert], RaisonSociale = "Beta" };

        Assert.Equal(["Alpha"], Noms(fournisseurs, filter.GetSpecification()));
    }

    [Theory]
    [InlineData("GRP", null, null)]
    [InlineData(null, "OP", null)]
    [InlineData(null, null, "EP")]
    public void GetSpecification_filtres_de_champ_ignorent_la_casse(string? codeGroupe, string? numOperis, string? numEproc)
    {
        var cherche = Fournisseur("Cherché", "100", EStatutEtablissement.Ouvert, Elec);
        (cherche.CodeGroupe, cherche.NumOperis, cherche.NumEproc, cherche.IsGroupLead) = ("GRP1", "OP1", "EP1", true);
        var autre = Fournisseur("Autre", "200", EStatutEtablissement.Ouvert, Elec);
        (autre.CodeGroupe, autre.NumOperis, autre.NumEproc, autre.IsGroupLead) = ("AUTRE", "X1", "Y1", true);

        // Each row fills one field filter with a prefix of the wanted establishment's value, for
        // example "GRP" against "GRP1", and leaves the other two null. The other establishment
        // contains none of these strings, so null filters must be skipped.
        var filter = new FournisseurFilterData { CodeGroupeContains = codeGroupe, NumOperis = numOperis, NumEproc = numEproc };

        Assert.Equal(["Cherché"], Noms([cherche, autre], filter.GetSpecification()));
    }

    [Fact]
    public void ReinitFilters_et_GetNewFilterEmpty_levent_les_filtres()
    {
        var fournisseurs = new[] { Fournisseur("Alpha", "100", EStatutEtablissement.Ouvert, Elec), Fournisseur("Beta", "200", EStatutEtablissement.EnCours, Elec) };
        var filter = new FournisseurFilterData { RaisonSociale = "alpha", Statuts = [EStatutEtablissement.Ouvert], SousFamillePrincipales = ["autre"], OrderedBy = "RaisonSociale" };
        // The empty copy is taken before ReinitFilters, and its sort is set again so both
        // specifications order by name.
        var vide = (FournisseurFilterData)filter.GetNewFilterEmpty();
        vide.OrderedBy = "RaisonSociale";

        // After the reset, RaisonSociale, Statuts and the unknown sub-family id "autre" no longer
        // exclude anything, so both establishments come back.
        filter.ReinitFilters();

        Assert.Equal(["Alpha", "Beta"], Noms(fournisseurs, filter.GetSpecification()));
        Assert.Equal(["Alpha", "Beta"], Noms(fournisseurs, vide.GetSpecification()));
    }

    [Fact]
    public void GroupeFournisseur_GetSpecification_garde_le_groupe_cherche_et_les_fournisseurs_ouverts_sans_groupe()
    {
        Etablissement Etablissement(string nom, EStatutEtablissement statut, string nomGroupe, string codeGroupe)
        {
            // The SIREN is the name's first letter, so both group members share "M".
            var e = Fournisseur(nom, nom[..1], statut, Elec);
            (e.NomGroupe, e.CodeGroupe) = (nomGroupe, codeGroupe);
            return e;
        }
        var fournisseurs = new[]
        {
            Etablissement("Libre", EStatutEtablissement.Ouvert, "", ""),
            Etablissement("En création", EStatutEtablissement.EnCours, "", ""),
            Etablissement("Membre Nord", EStatutEtablissement.EnCours, "Groupe Nord", "GN"),
            Etablissement("Membre Sud", EStatutEtablissement.Ouvert, "Groupe Sud", "GS"),
        };
        // " NORD " and "gn" still find "Groupe Nord" and "GN", so the group filters ignore spaces
        // and case. Libre (open, no group) is kept next to the Nord member. En création (EnCours,
        // no group) and the Sud member drop out.
        var filter = new GroupeFournisseurFilterData { NomGroupe = " NORD ", CodeGroupe = "gn" };

        // The order comes from GetOrderByExpression rather than from the specification. The mapper
        // expression is passed to the IQueryable Select without compiling.
        var vues = fournisseurs.AsQueryable().Where(filter.GetSpecification().Criteria!).OrderBy(filter.GetOrderByExpression())
            .Select(new GroupeFournisseurViewModel().Mapper).ToList();

        Assert.Equal(["Libre", "Membre Nord"], vues.Select(v => v.RaisonSocial));
        Assert.Equal(("GN", EStatutEtablissement.EnCours), (vues[1].CodeGroupe, vues[1].Statut));

        // " m " matches the SIREN "M" of both members, and "SUD" then leaves only Membre Sud.
        // Libre is dropped here, so field filters also apply to open establishments without a
        // group.
        filter = new GroupeFournisseurFilterData { Siren = " m ", RaisonSociale = "SUD" };
        Assert.Equal(["Membre Sud"], fournisseurs.AsQueryable().Where(filter.GetSpecification().Criteria!).Select(e => e.Nom));
    }
}
