/*
 * Tests the list filters around subcontracting contracts. Each FilterData builds a Specification
 * with GetSpecification, Liste.Appliquer runs it over in-memory arrays, and the result is checked
 * for content and order. The static clients, models and users are shared read-only across tests.
 * The Fournisseur and Contrat builders set the fields the filters and view models read.
 */
using Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;
using Dravotra.CreSus.Core.Models.Models.Dto;
using Dravotra.CreSus.Core.Models.Models.Dto.GestionContratsFournisseur;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Tests;

public class ContratSousTraitanceListesTests
{
    private static readonly Client Client1 = new() { Nom = "Client 1" };
    private static readonly Client Client2 = new() { Nom = "Client 2" };
    private static readonly ModelContratCST ModeleX = new() { Name = "Modèle X" };
    private static readonly ModelContratCST ModeleY = new() { Name = "Modèle Y" };

    private static Etablissement Fournisseur(string nom, params (Client Client, ModelContratCST Modele)[] contrats)
    {
        // Every supplier is an open, principal establishment of the subfamily borrowed from
        // FournisseurFilterDataTests, so only the contract links differ between them.
        var sousFamille = FournisseurFilterDataTests.Elec;
        var e = new Etablissement { Nom = nom, Siren = "123", Principal = true, Statut = EStatutEtablissement.Ouvert, SousFamille = sousFamille, SousFamilleId = sousFamille.Id };
        // Both ids and navigation objects are set: filters are given ids, while the view model
        // prints client and model names.
        e.FournisseurClientModelContratLinks = contrats.Select(c => new FournisseurClientModelContratLink
        {
            IdClient = c.Client.Id, Client = c.Client, IdModelContrat = c.Modele.Id, ModelContrat = c.Modele,
        }).ToList();
        return e;
    }

    [Fact]
    public void GestionContratFournisseur_liste_les_fournisseurs_du_client_avec_leurs_contrats()
    {
        var fournisseurs = new[]
        {
            Fournisseur("Beta", (Client2, ModeleY), (Client1, ModeleX)),
            Fournisseur("Alpha", (Client1, ModeleY)),
            Fournisseur("Gamma", (Client2, ModeleX)),
        };
        // Gamma only has Client 2 and is dropped. Alpha comes before Beta by raison sociale.
        var filter = new GestionContratFournisseurFilterData { Clients = [Client1.Id], OrderedBy = "RaisonSociale" };

        var vues = Liste.Appliquer(fournisseurs, filter.GetSpecification()).Select(e => new ContratFournisseurViewModel(e)).ToList();

        Assert.Equal(["Alpha", "Beta"], vues.Select(v => v.RaisonSociale));
        // Beta's links were added Client 2 first, but the expected text lists Client 1 first and
        // keeps Beta's contract with Client 2.
        Assert.Equal("Client 1 - Modèle X, Client 2 - Modèle Y", vues[1].ClientsContrats);
    }

    [Theory]
    [InlineData(true, false, false, "A,B")]
    [InlineData(false, true, false, "A,C")]
    [InlineData(true, true, false, "A")]
    [InlineData(false, false, true, "D")]
    public void GestionContratFournisseur_filtre_par_client_contrat_ou_sans_contrat(bool client1, bool modeleX, bool sansContrat, string attendus)
    {
        var fournisseurs = new[] { Fournisseur("A", (Client1, ModeleX)), Fournisseur("B", (Client1, ModeleY)), Fournisseur("C", (Client2, ModeleX)), Fournisseur("D") };
        var filter = new GestionContratFournisseurFilterData
        {
            Clients = client1 ? [Client1.Id] : [], Contrats = modeleX ? [ModeleX.Id] : [], OnlyWithoutContrats = sansContrat, OrderedBy = "RaisonSociale",
        };

        // Filters combine with AND: Client 1 gives A,B, model X gives A,C, and both give only A.
        // OnlyWithoutContrats keeps D, the supplier with no link.
        Assert.Equal(attendus.Split(','), Liste.Appliquer(fournisseurs, filter.GetSpecification()).Select(e => e.Nom));
    }

    [Fact]
    public void GestionModelContratCST_filtre_par_nom_et_trie_par_document()
    {
        static ModelContratCST Modele(string nom, string fichier) => new() { Name = nom, Document = new DocumentAchat { Name = fichier } };
        var modeles = new[] { Modele("Contrat cadre A", "a.docx"), Modele("Contrat ponctuel", "p.docx"), Modele("Contrat CADRE B", "b.docx") };
        // "Cadre" matches names regardless of case. "DocName desc" sorts by document file name, so
        // b.docx comes before a.docx.
        var filter = new GestionModelContratCSTFilterData { Nom = "Cadre", OrderedBy = "DocName desc" };

        var vues = Liste.Appliquer(modeles, filter.GetSpecification()).Select(m => new ModelContratCSTViewModel(m)).ToList();

        Assert.Equal(["Contrat CADRE B", "Contrat cadre A"], vues.Select(v => v.Name));
        Assert.Equal("b.docx", vues[0].DocName);
    }

    private static readonly Utilisateur Moi = new() { Identifiant = "moi", Nom = "Moi", Prenom = "M" };
    private static readonly Utilisateur Collegue = new() { Identifiant = "lui", Nom = "Lui", Prenom = "L" };

    /// <summary>
    /// Valid by default. The supplier name, order number and affaire number all embed the contract
    /// number, so text filters can target a single contract.
    /// </summary>
    private static ContratSousTraitance Contrat(int numero, string agence, Utilisateur createur, EStatutContratSousTraitance statut = EStatutContratSousTraitance.Valide) => new()
    {
        Numero = numero, AgenceEntite = agence, Createur = createur, CreateurId = createur.Id, Statut = statut,
        Etablissement = new Etablissement { Nom = $"Fournisseur {numero}" }, NumeroDeCommande = $"CMD{numero}", NumAffaire = $"AF000{numero}",
    };

    private static List<int> Numeros(IEnumerable<ContratSousTraitance> contrats, Specification<ContratSousTraitance> specification)
        => Liste.Appliquer(contrats, specification).Select(c => c.Numero).ToList();

    [Fact]
    public void ContratSousTraitance_liste_les_contrats_en_cours_des_agences_permises_et_les_miens()
    {
        // Traced: 1 is kept (agency A1 allowed); 2 is kept as the user's own contract despite
        // agency A2; 3 is dropped (A2, colleague); 4 is dropped as archived; 5 is dropped as
        // refused and deleted; 6 is dropped because its order was fully received 21 days ago.
        var contrats = new[]
        {
            Contrat(1, "A1", Collegue),
            Contrat(2, "A2", Moi),
            Contrat(3, "A2", Collegue),
            Contrat(4, "A1", Collegue, EStatutContratSousTraitance.Archive),
            Contrat(5, "A1", Collegue, EStatutContratSousTraitance.Refuse),
            Contrat(6, "A1", Collegue),
        };
        contrats[4].Deleted = true;
        contrats[5].Commande = new Commande { DateReceptionTotal = DateTime.UtcNow.AddDays(-21) };
        var filter = new ContratSousTraitanceFilterData { AgenceIds = ["A1"], Identifiant = "moi", OrderedBy = "Numero desc" };

        // "Numero desc" puts 2 before 1.
        Assert.Equal([2, 1], Numeros(contrats, filter.GetSpecification()));
    }

    [Fact]
    public void ContratSousTraitance_filtre_sur_la_date_de_generation_du_contrat()
    {
        var jour = new DateTime(2025, 6, 10, 0, 0, 0, DateTimeKind.Utc);
        // Both contracts were created five days before the filter day. Only the contract
        // document's creation differs: 15 hours after midnight on the day, or three days later.
        var genereLeJour = Contrat(1, "A1", Moi);
        (genereLeJour.Creation, genereLeJour.Contrat) = (jour.AddDays(-5), new DocumentAchat { Creation = jour.AddHours(15) });
        var genereApres = Contrat(2, "A1", Moi);
        (genereApres.Creation, genereApres.Contrat) = (jour.AddDays(-5), new DocumentAchat { Creation = jour.AddDays(3) });
        // A filter time of 9 hours still matches a document created at 15 hours that day, so the
        // comparison is by day and uses the document's creation, not the entity's.
        var filter = new ContratSousTraitanceFilterData { Identifiant = "moi", DateGeneration = jour.AddHours(9), OrderedBy = "Numero" };

        Assert.Equal([1], Numeros([genereLeJour, genereApres], filter.GetSpecification()));
    }

    [Fact]
    public void ContratSousTraitance_ReinitFilters_leve_les_filtres_de_saisie()
    {
        var contrats = new[] { Contrat(1, "A1", Moi), Contrat(2, "A1", Moi, EStatutContratSousTraitance.Broullion) };
        var filter = new ContratSousTraitanceFilterData
        {
            Identifiant = "moi", OrderedBy = "Numero",
            NumeroDeCommande = "CMD1", RaisonSociale = "fournisseur 1", NumeroAffaire = "af0001", Statuts = [EStatutContratSousTraitance.Valide],
        };
        // Text filters match case-insensitively on partial values. The draft contract is excluded
        // by the status filter.
        Assert.Equal([1], Numeros(contrats, filter.GetSpecification()));

        filter.ReinitFilters();

        // After ReinitFilters the draft is listed too, so no status is excluded by default once
        // the entry filters are cleared.
        Assert.Equal([1, 2], Numeros(contrats, filter.GetSpecification()));
    }

    [Fact]
    public void AvenantsContratSousTraitance_liste_les_versions_archivees_du_groupe()
    {
        ContratSousTraitance Avenant(int numero, string groupe, EStatutContratSousTraitance statut)
        {
            var c = Contrat(numero, "A1", Moi, statut);
            (c.IdGroupAvenant, c.NumeroAvenant) = (groupe, numero);
            return c;
        }
        const EStatutContratSousTraitance archive = EStatutContratSousTraitance.Archive;
        var contrats = new[] { Avenant(1, "G1", archive), Avenant(2, "G1", archive), Avenant(3, "G1", EStatutContratSousTraitance.Valide), Avenant(4, "G2", archive) };
        var filter = new AvenantsContratSousTraitanceFilterData { IdGroupAvenant = "G1", OrderedBy = "NumAvenant desc" };

        // Only archived versions of group G1 remain: 3 is valid and 4 belongs to G2. "NumAvenant
        // desc" gives 2, 1.
        Assert.Equal([2, 1], Numeros(contrats, filter.GetSpecification()));
    }
}
