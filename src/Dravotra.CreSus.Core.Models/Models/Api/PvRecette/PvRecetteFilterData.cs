/*
 * Turns user-entered search settings for a grid of PvRecetteCommandeLink rows into a Specification
 * holding a sort key and one filter predicate. GetSpecification picks the sort expression from
 * OrderedBy and OrderField and gets the predicate from GenerateCriteria. GenerateCriteria starts
 * from an always-true predicate. If Multicritere is set, it adds only the free-text search.
 * Otherwise it adds one predicate per filled field, and the whole list goes to
 * LinQUtils.CombineWithAnd. Each list filter builds one predicate per selected value and hands
 * them to LinQUtils.CombineWithOr.
 */
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette;

/// <summary>
/// Filter state is held in mutable properties that the lambdas below read through the instance, so
/// a value changed after GetSpecification still affects the predicate whenever it is next
/// evaluated.
/// </summary>
public class PvRecetteFilterData : ADataGridFilterData, IActiviteFilterData, IFilterData<PvRecetteCommandeLink>
{
	/// <summary>
	/// Principal filters test the establishment's own sub-family, family or supplier type.
	/// </summary>
	public IEnumerable<string> TypeFournisseurPrincipales { get; set; } = [];
	public IEnumerable<string> FamillePrincipales { get; set; } = [];
	public IEnumerable<string> SousFamillePrincipales { get; set; } = [];

	/// <summary>
	/// Secondary filters match when any entry of the establishment's ActiviteSecondaires has the
	/// selected value.
	/// </summary>
	public IEnumerable<string> TypeFournisseurSecondaires { get; set; } = [];
	public IEnumerable<string> FamilleSecondaires { get; set; } = [];
	public IEnumerable<string> SousFamilleSecondaires { get; set; } = [];

	public IEnumerable<string> Emetteurs { get; set; } = [];
	public IEnumerable<string> Agences { get; set; } = [];
	public IEnumerable<string> Services { get; set; } = [];
	public IEnumerable<string> TableauDeBords { get; set; } = [];
	public IEnumerable<string> IdTdBServices { get; set; } = [];
	public IEnumerable<string> IdTdBAgences { get; set; } = [];
	public IEnumerable<string> IdTdBUsers { get; set; } = [];

	public IEnumerable<ETypePVRecette> Receptions { get; set; } = [];

	/// <summary>
	/// Free-text search; when not null or empty, GenerateCriteria ignores every other filter below,
	/// including the date range.
	/// </summary>
	public string? Multicritere { get; set; }
	public DateTime? DateDebut { get; set; }
	public DateTime? DateFin { get; set; }
	public double? Montant { get; set; }
	public string? RaisonSociale { get; set; }
	public string? Siren { get; set; }
	public string? Siret { get; set; }
	public string? NumOperis { get; set; }
	public string? NumEproc { get; set; }
	public string? Commande { get; set; }
	/// <summary>
	/// When true, keeps only PVs whose DemandeEnvoiAlerte is null.
	/// </summary>
	public bool ShowNotSend { get; set; }

	public bool ShowDisabledServiceTdb { get; set; }

	/// <summary>
	/// Maps the grid's sort column name to an entity path. A null OrderedBy sorts by Creation, and
	/// any unmatched OrderField falls back to PvRecette.Numero.
	/// </summary>
	public Expression<Func<PvRecetteCommandeLink, object>> GetOrderByExpression()
	{
		if (OrderedBy == null) return p => p.Creation;

		return OrderField switch
		{
			nameof(PvRecetteViewModel.FormatedNumero) => p => p.PvRecette.Numero,
			nameof(PvRecetteViewModel.Commande) => p => p.Commande.Numero,
			nameof(PvRecetteViewModel.DatePv) => p => p.Creation,
			nameof(PvRecetteViewModel.Emetteur) => p => p.PvRecette.Createur.Nom,
			nameof(PvRecetteViewModel.Reception) => p => p.PvRecette.Type,
			nameof(PvRecetteViewModel.Montant) => p => p.Montant,
			nameof(PvRecetteViewModel.RaisonSociale) => p => p.PvRecette.Etablissement.Nom,
			nameof(PvRecetteViewModel.Siret) => p => p.PvRecette.Etablissement.Siren + p.PvRecette.Etablissement.Nic,
			nameof(PvRecetteViewModel.NumOperis) => p => p.PvRecette.Etablissement.NumOperis,
			nameof(PvRecetteViewModel.NumEproc) => p => p.PvRecette.Etablissement.NumEproc,
			_ => p => p.PvRecette.Numero
		};
	}

	/// <summary>
	/// Ordering is applied first and then the criteria are assigned; IsOrderByDescending controls
	/// the direction.
	/// </summary>
	public Specification<PvRecetteCommandeLink> GetSpecification()
	{
		var specification = new Specification<PvRecetteCommandeLink>();
		specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
		specification.Criteria = GenerateCriteria();
		return specification;
	}

	/// <summary>
	/// The "c =&gt; true" seed keeps the list non-empty, so CombineWithAnd always receives at least
	/// one predicate even when no filter is filled.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>> GenerateCriteria()
	{
		var listCriteria = GetGeneralCriterias();
		var expression = GetMulticritereExpression();
		// A Multicritere search replaces the detailed filters instead of narrowing them. For
		// example, Multicritere = "dupont" with Siren = "123" filters on "dupont" only.
		if (expression != null) listCriteria.Add(expression);
		else
		{
			expression = GetPrincipaleTypeFournisseurSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetPrincipaleFamillesSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetPrincipaleSousFamillesSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetSecondaireTypeFournisseurSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetSecondaireFamillesSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetSecondaireSousFamillesSelectedExpression();
			if (expression != null) listCriteria.Add(expression);
			// GetDatePeriodeExpression never returns null, so outside a Multicritere search a date
			// predicate is always added, even with no dates entered.
			expression = GetDatePeriodeExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetTdBExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetTdBServiceExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetTdBAgenceExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetTdBUserExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetEmetteursExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetReceptionsExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetMontantExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetRaisonSocialeExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetSirenExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetCommandeExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetSiretExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetNumOperisExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetNumEprocExpression();
			if (expression != null) listCriteria.Add(expression);
			expression = GetShowNotSendExpression();
			if (expression != null) listCriteria.Add(expression);
		}
		return LinQUtils.CombineWithAnd(listCriteria.ToArray());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetCommandeExpression()
	{
		if (string.IsNullOrEmpty(Commande)) return null;
		// Both sides are lowercased for a case-insensitive substring match, and only the input is
		// trimmed. A whitespace-only value passes the IsNullOrEmpty check and trims to an empty
		// search string.
		return p => p.Commande.Numero.ToLower().Contains(Commande.ToLower().Trim());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetPrincipaleSousFamillesSelectedExpression()
	{
		if (SousFamillePrincipales == null || !SousFamillePrincipales.Any()) return null;
		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();
		// The foreach variable is fresh on each iteration, so each lambda compares against its own
		// sousFamille value rather than the last one.
		foreach (var sousFamille in SousFamillePrincipales) listCriteria.Add(p => p.PvRecette.Etablissement.SousFamilleId == sousFamille);
		return LinQUtils.CombineWithOr(listCriteria.ToArray());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetPrincipaleFamillesSelectedExpression()
	{
		if (FamillePrincipales == null || !FamillePrincipales.Any()) return null;
		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();
		// The null check on SousFamille keeps establishments without a sub-family from matching
		// any family.
		foreach (var famille in FamillePrincipales) listCriteria.Add(p => p.PvRecette.Etablissement.SousFamille != null && p.PvRecette.Etablissement.SousFamille.FamilleId == famille);
		return LinQUtils.CombineWithOr(listCriteria.ToArray());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetPrincipaleTypeFournisseurSelectedExpression()
	{
		if (TypeFournisseurPrincipales == null || !TypeFournisseurPrincipales.Any()) return null;
		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();
		// Reaches the supplier type through SousFamille.Famille of the establishment itself.
		foreach (var fournisseur in TypeFournisseurPrincipales) listCriteria.Add(p => p.PvRecette.Etablissement.SousFamille.Famille.IdTypeFournisseur == fournisseur);
		return LinQUtils.CombineWithOr(listCriteria.ToArray());
	}
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetSecondaireSousFamillesSelectedExpression()
	{
		if (SousFamilleSecondaires == null
			|| !SousFamilleSecondaires.Any())
			return null;

		// For example, SousFamilleSecondaires = ["A", "B"] yields two Any(...) predicates, one for
		// "A" and one for "B", which are passed to CombineWithOr.
		List<Expression<Func<PvRecetteCommandeLink, bool>>> listCriteria = [];
		foreach (var sousFamille in SousFamilleSecondaires)
			listCriteria.Add(e => e.PvRecette.Etablissement.ActiviteSecondaires.Any(a => a.SousFamilleId == sousFamille));
		return LinQUtils.CombineWithOr([.. listCriteria]);
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetSecondaireFamillesSelectedExpression()
	{
		if (FamilleSecondaires == null
			|| !FamilleSecondaires.Any())
			return null;

		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();
		foreach (var famille in FamilleSecondaires)
			listCriteria.Add(e => e.PvRecette.Etablissement.ActiviteSecondaires.Any(a => a.SousFamille.FamilleId == famille));
		return LinQUtils.CombineWithOr([.. listCriteria]);
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetSecondaireTypeFournisseurSelectedExpression()
	{
		if (TypeFournisseurSecondaires == null
			|| !TypeFournisseurSecondaires.Any())
			return null;

		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();
		foreach (var fournisseur in TypeFournisseurSecondaires)
			listCriteria.Add(e => e.PvRecette.Etablissement.ActiviteSecondaires.Any(a => a.SousFamille.Famille.IdTypeFournisseur == fournisseur));
		return LinQUtils.CombineWithOr([.. listCriteria]);
	}

	/// <summary>
	/// Searches eight texts for the trimmed, lowercased term: the order number, the PV label, the
	/// creator name, the amount, the company name, the Siren + Nic string, NumOperis and NumEproc.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetMulticritereExpression()
	{
		if (string.IsNullOrEmpty(Multicritere)) return null;
		return p => p.Commande.Numero.ToLower().Contains(Multicritere.ToLower().Trim())
		|| ("PV - " + p.PvRecette.NumBu + " - " + p.PvRecette.Numero).ToLower().Contains(Multicritere.ToLower().Trim())
		|| (p.PvRecette.Createur.Nom + " " + p.PvRecette.Createur.Prenom).ToLower().Contains(Multicritere.ToLower().Trim())
		|| p.Montant.ToString().ToLower().Contains(Multicritere.ToLower().Trim())
		|| p.PvRecette.Etablissement.Nom.ToLower().Contains(Multicritere.ToLower().Trim())
		|| (p.PvRecette.Etablissement.Siren + p.PvRecette.Etablissement.Nic).ToLower().Contains(Multicritere.ToLower().Trim())
		|| p.PvRecette.Etablissement.NumOperis.ToLower().Contains(Multicritere.ToLower().Trim())
		|| p.PvRecette.Etablissement.NumEproc.ToLower().Contains(Multicritere.ToLower().Trim());
	}

	/// <summary>
	/// Missing bounds widen to DateTime.MinValue and DateTime.MaxValue, and both ends are
	/// inclusive. Because the full timestamp is compared, DateFin set to midnight keeps a Creation
	/// at 10:00 that day out of the range.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>> GetDatePeriodeExpression()
	{
		var dateDebut = DateDebut ?? DateTime.MinValue;
		var dateFin = DateFin ?? DateTime.MaxValue;

		return p => dateDebut <= p.Creation && p.Creation <= dateFin;
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetEmetteursExpression()
	{
		if (Emetteurs == null || !Emetteurs.Any())
			return null;

		// Emetteurs holds creator ids and is tested against CreateurId, not against a display
		// name.
		return e => Emetteurs.Contains(e.PvRecette.CreateurId);
	}

	/// <summary>
	/// Each of the four TdB filters is an independent predicate. A PV passes one filter when any of
	/// its TdbIds is in that list, and every filter that is filled must pass.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetTdBExpression()
	{
		if (TableauDeBords == null || !TableauDeBords.Any())
			return null;

		return e => e.PvRecette.TdbIds.Any(tdb => TableauDeBords.Contains(tdb));
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetTdBAgenceExpression()
	{
		if (IdTdBAgences == null || !IdTdBAgences.Any())
			return null;

		return e => e.PvRecette.TdbIds.Any(tdb => IdTdBAgences.Contains(tdb));
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetTdBUserExpression()
	{
		if (IdTdBUsers == null || !IdTdBUsers.Any())
			return null;

		return e => e.PvRecette.TdbIds.Any(tdb => IdTdBUsers.Contains(tdb));
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetTdBServiceExpression()
	{
		if (IdTdBServices == null || !IdTdBServices.Any())
			return null;

		return e => e.PvRecette.TdbIds.Any(tdb => IdTdBServices.Contains(tdb));
	}

	/// <summary>
	/// One equality predicate is built per selected ETypePVRecette value and passed to
	/// CombineWithOr.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetReceptionsExpression()
	{
		if (Receptions == null || !Receptions.Any())
			return null;

		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();

		foreach (var type in Receptions)
			listCriteria.Add(e => e.PvRecette.Type == type);

		return LinQUtils.CombineWithOr(listCriteria.ToArray());
	}

	/// <summary>
	/// Exact equality on a double: 12.5 matches only a Montant stored as 12.5.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetMontantExpression()
	{
		if (!Montant.HasValue) return null;
		return p => p.Montant == Montant;
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetRaisonSocialeExpression()
	{
		if (string.IsNullOrEmpty(RaisonSociale)) return null;
		return p => p.PvRecette.Etablissement.Nom.ToLower().Contains(RaisonSociale.ToLower().Trim());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetSirenExpression()
	{
		if (string.IsNullOrEmpty(Siren)) return null;
		return p => p.PvRecette.Etablissement.Siren.ToLower().Contains(Siren.ToLower().Trim());
	}

	/// <summary>
	/// Siret is searched inside the concatenation Siren + Nic, so a partial value such as a Siren
	/// prefix also matches.
	/// </summary>
	private Expression<Func<PvRecetteCommandeLink, bool>>? GetSiretExpression()
	{
		if (string.IsNullOrEmpty(Siret)) return null;
		return p => (p.PvRecette.Etablissement.Siren + p.PvRecette.Etablissement.Nic).ToLower().Contains(Siret.ToLower().Trim());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetNumOperisExpression()
	{
		if (string.IsNullOrEmpty(NumOperis)) return null;
		return p => p.PvRecette.Etablissement.NumOperis.ToLower().Contains(NumOperis.ToLower().Trim());
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetNumEprocExpression()
	{
		if (string.IsNullOrEmpty(NumEproc)) return null;
		return p => p.PvRecette.Etablissement.NumEproc.ToLower().Contains(NumEproc.ToLower().Trim());
	}

	private List<Expression<Func<PvRecetteCommandeLink, bool>>> GetGeneralCriterias()
	{
		var listCriteria = new List<Expression<Func<PvRecetteCommandeLink, bool>>>();

		// The seed predicate accepts every row, so on its own it leaves the result set unfiltered.
		listCriteria.Add(c => true);

		return listCriteria;
	}

	private Expression<Func<PvRecetteCommandeLink, bool>>? GetShowNotSendExpression()
	{
		if (!ShowNotSend) return null;
		return (e => e.PvRecette.DemandeEnvoiAlerte == null);
	}

	/// <summary>
	/// Restores each search field to its empty default. Null strings, dates and amount, empty lists
	/// and ShowNotSend = false make the matching Get...Expression methods return null.
	/// </summary>
	public void ReinitFilters()
	{
		Multicritere = null;
		Commande = null;
		DateDebut = null;
		DateFin = null;
		Montant = null;
		RaisonSociale = null;
		Siren = null;
		Siret = null;
		NumOperis = null;
		NumEproc = null;
		TypeFournisseurPrincipales = [];
		FamillePrincipales = [];
		SousFamillePrincipales = [];
		TypeFournisseurSecondaires = [];
		FamilleSecondaires = [];
		SousFamilleSecondaires = [];
		IdTdBAgences = [];
		IdTdBServices = [];
		IdTdBUsers = [];
		Agences = [];
		Emetteurs = [];
		Services = [];
		TableauDeBords = [];
		Receptions = [];
		ShowNotSend = false;
	}

	/// <summary>
	/// A new instance carries the property initialisers: empty lists, null scalars and false flags.
	/// </summary>
	public IFilterData GetNewFilterEmpty() => new PvRecetteFilterData();
}
