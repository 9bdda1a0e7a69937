using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Tests;

public class FournisseurFilterDataTests
{
    private static Etablissement Fournisseur(string nom, string siren, EStatutEtablissement statut, SousFamille sousFamille) => new()
    {
        Nom = nom,
        Siren = siren,
        Statut = statut,
        Principal = true,
        SousFamille = sousFamille,
        SousFamilleId = sousFamille.Id,
    };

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
        fournisseurs.Add(Fournisseur("Supprimé", "400", EStatutEtablissement.Ouvert, sousFamille));
        fournisseurs[^1].Deleted = true;

        var filter = new FournisseurFilterData { SousFamillePrincipales = [sousFamille.Id], OrderedBy = "RaisonSociale" };
        var specification = filter.GetSpecification();

        var noms = fournisseurs.AsQueryable().Where(specification.Criteria!)
            .OrderBy(specification.OrderByExpression!).Select(e => e.Nom).ToList();
        Assert.Equal(["Alpha Elec", "Zeta Elec"], noms);
    }
}
