/*
 * Checks list specifications and view-model mappers for clients, PV de recette lines, secondary
 * activities and archived documents. Liste.Appliquer is the shared helper, also used by the other
 * test classes, that applies a specification's Criteria and then its main sort. Mappers given as
 * expressions are compiled before being applied to the lists, except the archive mapper, which is
 * selected on the IQueryable directly.
 */
using Dravotra.CreSus.Core.Models.Models.Api.ActiviteSecondaireApi;
using Dravotra.CreSus.Core.Models.Models.Api.ArchivageDocuments;
using Dravotra.CreSus.Core.Models.Models.Api.Clients;
using Dravotra.CreSus.Core.Models.Models.Api.PvRecette;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Tests;

internal static class Liste
{
    // Applique la spécification comme l'appelant : critère puis tri principal dans son sens.
    public static List<T> Appliquer<T>(IEnumerable<T> lignes, Specification<T> specification)
    {
        // Criteria and OrderByExpression are null-forgiven. A specification missing either makes
        // the Queryable call throw ArgumentNullException.
        var filtrees = lignes.AsQueryable().Where(specification.Criteria!);
        return (specification.IsDescending ? filtrees.OrderByDescending(specification.OrderByExpression!) : filtrees.OrderBy(specification.OrderByExpression!)).ToList();
    }
}

public class ListesTests
{
    [Fact]
    public void Client_GetSpecification_filtre_par_nom_et_cache_les_clients_masques()
    {
        static Client Client(string nom, bool visible = true) => new() { Nom = nom, IsShown = visible, Description = $"Desc {nom}", AgenceOrigine = "A1", CreateurName = "Moi" };
        var supprime = Client("Alpha supprimé");
        supprime.Deleted = true;
        var clients = new[] { Client("Beta Alpha"), Client("Alpha"), Client("Alpha caché", false), Client("Gamma"), supprime };
        // " ALPHA " matches four names despite its spaces and case. The hidden and deleted clients
        // drop out, leaving Alpha before Beta Alpha even though no OrderedBy is set.
        var filter = new ClientFilterData { Nom = " ALPHA " };

        var vues = Liste.Appliquer(clients, filter.GetSpecification()).Select(new ClientViewModel().Mapper.Compile()).ToList();
        Assert.Equal(["Alpha", "Beta Alpha"], vues.Select(v => v.Nom));
        Assert.Equal(("Desc Alpha", "A1", "Moi"), (vues[0].Description, vues[0].Agence, vues[0].Createur));

        // ShowHidden brings back the hidden client, but the deleted one stays out.
        filter.ShowHidden = true;
        Assert.Equal(["Alpha", "Alpha caché", "Beta Alpha"], Liste.Appliquer(clients, filter.GetSpecification()).Select(c => c.Nom));
    }

    private static PvRecetteCommandeLink Ligne(int numero, ETypePVRecette type, double montant)
    {
        // The SIRET is Siren plus Nic, and "0000" plus a one-digit number gives five digits, for
        // example 3 gives 12345678900003. The creation day is the number itself, so the number
        // must stay within 1 to 31.
        var etablissement = new Etablissement { Nom = $"Fournisseur {numero}", Siren = "123456789", Nic = $"0000{numero}", NumOperis = $"OP{numero}", NumEproc = $"EP{numero}" };
        var pv = new PvRecette
        {
            Numero = numero, NumBu = "BU1", Type = type, Etablissement = etablissement, EtablissementId = etablissement.Id,
            Createur = new Utilisateur { Nom = "Martin", Prenom = "Léa" }, Creation = new DateTime(2025, 3, numero),
        };
        return new PvRecetteCommandeLink { PvRecette = pv, PvRecetteId = pv.Id, Montant = montant, Commande = new Commande { Numero = $"C{numero}" }, Creation = pv.Creation };
    }

    [Fact]
    public void PvRecette_GetSpecification_filtre_les_receptions_et_trie_par_montant()
    {
        var lignes = new[]
        {
            Ligne(1, ETypePVRecette.TOTALE_UNIQUE, 100),
            Ligne(2, ETypePVRecette.TOTALE_MULTIPLE, 300),
            Ligne(3, ETypePVRecette.PARTIELLE_UNITAIRE, 200),
        };
        var filter = new PvRecetteFilterData { Receptions = [ETypePVRecette.TOTALE_UNIQUE, ETypePVRecette.PARTIELLE_UNITAIRE], OrderedBy = "Montant desc" };

        var vues = Liste.Appliquer(lignes, filter.GetSpecification()).Select(new PvRecetteViewModel().Mapper.Compile()).ToList();

        Assert.Equal(["PV - BU1 - 3", "PV - BU1 - 1"], vues.Select(v => v.FormatedNumero));
        var vue = vues[0];
        Assert.Equal(("C3", $"{new DateTime(2025, 3, 3):dd/MM/yyyy}", "Martin Léa", "Partielle", 200d), (vue.Commande, vue.DatePv, vue.Emetteur, vue.Reception, vue.Montant));
        Assert.Equal(("Fournisseur 3 - 12345678900003", "12345678900003", "OP3", "EP3"), (vue.RaisonSociale, vue.Siret, vue.NumOperis, vue.NumEproc));
    }

    [Fact]
    public void PvRecette_recherche_multicritere_remplace_les_filtres_de_champ()
    {
        var lignes = new[] { Ligne(1, ETypePVRecette.TOTALE_UNIQUE, 100), Ligne(2, ETypePVRecette.TOTALE_MULTIPLE, 300) };
        lignes[1].PvRecette!.Createur = new Utilisateur { Nom = "Dupont", Prenom = "Jean" };
        // PV 2 is TOTALE_MULTIPLE, which Receptions excludes, yet it is returned, so the
        // multi-criteria search replaces that filter. The search matches the formatted number
        // despite spaces and case, and it also matches the creator as "Nom Prenom".
        var filter = new PvRecetteFilterData { Multicritere = " pv - bu1 - 2", Receptions = [ETypePVRecette.TOTALE_UNIQUE], OrderedBy = "FormatedNumero" };

        Assert.Equal([2], Liste.Appliquer(lignes, filter.GetSpecification()).Select(l => l.PvRecette!.Numero));
        filter.Multicritere = "Dupont Jean";
        Assert.Equal([2], Liste.Appliquer(lignes, filter.GetSpecification()).Select(l => l.PvRecette!.Numero));
    }

    [Fact]
    public void ActiviteSecondaire_liste_les_activites_du_fournisseur_triees_par_famille()
    {
        // Each activity gets its own type, family and sub-family chain.
        static ActiviteSecondaire Activite(string etablissementId, string famille)
        {
            var type = new TypeFournisseur { Nom = $"Type {famille}" };
            var f = new Famille { Nom = famille, TypeFournisseur = type, IdTypeFournisseur = type.Id };
            var sousFamille = new SousFamille { Nom = $"SF {famille}", Famille = f, FamilleId = f.Id };
            return new ActiviteSecondaire { EtablissementId = etablissementId, SousFamille = sousFamille, SousFamilleId = sousFamille.Id };
        }
        var activites = new[] { Activite("F1", "Electricité"), Activite("F2", "Plomberie"), Activite("F1", "Chauffage") };
        // The F1 filter drops Plomberie. Sorting by FamilleName puts Chauffage first, so
        // activites[0] (Electricité) becomes vues[1].
        var filter = new ActiviteSecondaireFilterData { EtablissementId = "F1", OrderedBy = "FamilleName" };

        var vues = Liste.Appliquer(activites, filter.GetSpecification()).Select(new ActiviteSecondaireViewModel().Mapper.Compile()).ToList();

        Assert.Equal(["Chauffage", "Electricité"], vues.Select(v => v.FamilleName));
        Assert.Equal(("Type Electricité", "SF Electricité", activites[0].SousFamilleId), (vues[1].TypeName, vues[1].SousFamilleName, vues[1].SousFamilleId));
    }

    [Fact]
    public void ArchivageDocument_liste_les_documents_archives_du_fournisseur()
    {
        var kbis = new DocumentAchat { Name = "kbis.pdf", TypeDocument = new TypeDocument { Nom = "Kbis" } };
        kbis.TypeDocumentId = kbis.TypeDocument.Id;
        var archives = new[]
        {
            new ArchivageDocument { EtablissementId = "F1", Document = kbis, DocumentId = kbis.Id, Validite = new DateTime(2025, 1, 31), Createur = new Utilisateur { Nom = "Martin", Prenom = "Léa" } },
            new ArchivageDocument { EtablissementId = "F2", Document = kbis, DocumentId = kbis.Id },
        };
        // Only the F1 archive is kept. Its creator maps as "Nom Prenom", and the type name and
        // type id come through the document.
        var filter = new ArchivageDocumentFilterData { IdFounisseur = "F1" };

        var vues = archives.AsQueryable().Where(filter.GetSpecification().Criteria!).Select(new ArchivageDocumentViewModel().Mapper).ToList();

        var vue = Assert.Single(vues);
        Assert.Equal(("Kbis", kbis.TypeDocumentId, "kbis.pdf", "Martin Léa", new DateTime(2025, 1, 31)), (vue.DocumentTypeName, vue.DocumentTypeId, vue.DocumentName, vue.Createur, vue.DateValidite));
    }
}
