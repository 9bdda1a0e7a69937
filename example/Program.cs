// Exemple : la bibliothèque utilisée comme l'API CreSus l'utilise.
// Quelques fournisseurs filtrés et triés par FournisseurFilterData, affichés par FournisseurViewModel,
// puis les droits que RightsFactoryCreSus accorde à un rôle.
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Rights;
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Humbaba.Authorization.Services;

// Builds a small in-memory supplier tree (one type, two familles, one sous-famille under each) and
// three Etablissement rows. It then runs them through the specification that a
// FournisseurFilterData produces and turns the matches into FournisseurViewModel lines for the
// console. Last, it asks RightsFactoryCreSus for the rights of the approvisionneur role on agence
// AG01 and prints their type names. Each entity gets both its navigation object and its
// foreign-key id, so both are filled whichever one the specification reads.
var type = new TypeFournisseur { Code = "ST", Nom = "Sous-traitant" };
var electricite = new Famille { Code = "EL", Nom = "Electricité", TypeFournisseur = type, IdTypeFournisseur = type.Id };
var plomberie = new Famille { Code = "PL", Nom = "Plomberie", TypeFournisseur = type, IdTypeFournisseur = type.Id };
var courantFaible = new SousFamille { Code = "CF", Nom = "Courant faible", Famille = electricite, FamilleId = electricite.Id };
var sanitaire = new SousFamille { Code = "SA", Nom = "Sanitaire", Famille = plomberie, FamilleId = plomberie.Id };

// Every supplier shares Nic 00012, so its Siret is Siren plus 00012, for example 10000000100012
// for Volta Services.
Etablissement Fournisseur(string nom, string siren, SousFamille sousFamille, EStatutEtablissement statut) => new()
{
    Nom = nom, Siren = siren, Nic = "00012", Principal = true, Agence = "AG01",
    SousFamille = sousFamille, SousFamilleId = sousFamille.Id, Statut = statut,
};

List<Etablissement> fournisseurs =
[
    Fournisseur("Volta Services", "100000001", courantFaible, EStatutEtablissement.Ouvert),
    Fournisseur("Ampère Réseaux", "100000002", courantFaible, EStatutEtablissement.EnCours),
    Fournisseur("Aqua Pro", "100000003", sanitaire, EStatutEtablissement.Ouvert),
];

// Les fournisseurs d'électricité, triés par raison sociale
var filtre = new FournisseurFilterData { FamillePrincipales = [electricite.Id], OrderedBy = "RaisonSociale" };
// Electricite is the famille above courantFaible, so the first two suppliers sit in it; Aqua Pro's
// sanitaire belongs to plomberie.
var specification = filtre.GetSpecification();
// The ! operators assume the specification sets both Criteria and OrderByExpression;
// Queryable.Where and OrderBy throw ArgumentNullException on a null expression.
var lignes = fournisseurs.AsQueryable()
    .Where(specification.Criteria!)
    .OrderBy(specification.OrderByExpression!)
    .Select(e => new FournisseurViewModel(e, false));

Console.WriteLine("Fournisseurs de la famille Electricité :");
foreach (var ligne in lignes)
    Console.WriteLine($"  {ligne.RaisonSociale,-16} {ligne.Siren}  {ligne.Famille} / {ligne.SousFamille}  {ligne.Statut}");

// Les droits d'un approvisionneur sur l'agence AG01
IRightsFactory<RApprovisionneurCreSus> factory = new RightsFactoryCreSus();
var droits = await factory.GetRights("AG01");
Console.WriteLine($"Droits de {new RApprovisionneurCreSus().DisplayName} sur AG01 ({droits.Length}) :");
// Prints the runtime class name of each right, not a display label.
Console.WriteLine("  " + string.Join(", ", droits.Select(d => d.GetType().Name)));
