/*
 * Turns the subcontract grid's filter inputs into one query specification for non-archived
 * contracts. GetSpecification sets the sort from the grid column and then calls GenerateCriteria,
 * which asks each private builder for a predicate. A builder returns null when its input is empty
 * or unset, and only the non-null predicates are joined with CombineWithAnd. ReinitFilters puts
 * the inputs back to their starting values, and GetNewFilterEmpty returns a fresh filter whose
 * status list is empty.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System.Linq.Expressions;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class ContratSousTraitanceFilterData : ADataGridFilterData, IFilterData, IContratSousTraitanceFilter
{
	public string Identifiant { get; set; }

	public string Multicritere { get; set; }

	public IEnumerable<string> AgenceIds { get; set; } = Array.Empty<string>();

	/// <summary>
	/// These are the default statuses for a new filter and after ReinitFilters. Archive is not
	/// among them, and the base criterion in GenerateCriteria excludes it as well.
	/// </summary>
	public IEnumerable<EStatutContratSousTraitance> Statuts { get; set; } = new EStatutContratSousTraitance[]
	{
		EStatutContratSousTraitance.Broullion,
		EStatutContratSousTraitance.Valide,
		EStatutContratSousTraitance.Avalider,
		EStatutContratSousTraitance.Refuse
	};

	public DateTime? DateGeneration { get; set; }

	public bool MesDemandes { get; set; }

	public bool ShowDPast20 { get; set; }

	public IEnumerable<string> Demandeurs { get; set; } = Array.Empty<string>();


	public IEnumerable<string> Services { get; set; } = Array.Empty<string>();


	public IEnumerable<string> IdTdbServices { get; set; } = Array.Empty<string>();


	public IEnumerable<string> Agences { get; set; } = Array.Empty<string>();


	public IEnumerable<string> Tdbs { get; set; } = Array.Empty<string>();


	public IEnumerable<EStatutReceptionCST> Receptions { get; set; } = Array.Empty<EStatutReceptionCST>();


	public string RaisonSociale { get; set; }

	public string NumeroAffaire { get; set; }

	public string NumeroDeCommande { get; set; }

	public string CodeSiteNomSite { get; set; }

	public bool ShowDisabledServiceTdb { get; set; }

	public Specification<Entities.ContratSousTraitance> GetSpecification()
	{
		Specification<Entities.ContratSousTraitance> specification = new Specification<Entities.ContratSousTraitance>();
		specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
		specification.Criteria = GenerateCriteria();
		specification.AsSplitQuery = true;
		return specification;
	}

	private Expression<Func<Entities.ContratSousTraitance, object>> GetOrderByExpression()
	{
		if (OrderedBy == null)
		{
			return e => e.Id;
		}
		// Sorts on Id when OrderedBy is null or OrderField is unknown. Demandeur and Siret sort on
		// plain concatenations with no separator, and Montant sorts on the sum of unit price times
		// quantity, with nulls counted as 0.
		return OrderField switch
		{
			"Numero" => e => e.Numero,
			"NumAvenant" => e => e.NumeroAvenant,
			"Demandeur" => e => e.Createur.Nom + e.Createur.Prenom,
			"Montant" => e => e.Postes.Sum(p => (p.PrixUnitaire ?? 0) * (p.Quantite ?? 0)),
			"RaisonSociale" => e => e.Etablissement.Nom,
			"Siret" => e => e.Etablissement.Siren + e.Etablissement.Nic,
			"Operis" => e => e.Etablissement.NumOperis,
			"Commande" => e => e.NumeroDeCommande,
			"Statut" => e => e.Statut,
			"CodeSite" => e => e.CodeSite,
			"NumAffaire" => e => e.NumAffaire,
			"DateGeneration" => e => e.Contrat.Creation,
			_ => e => e.Id,
		};
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GenerateCriteria()
	{
		// The list starts with the rule that drops deleted, disabled and archived contracts, so
		// every result is bound by it whatever the other inputs are.
		List<Expression<Func<Entities.ContratSousTraitance, bool>>> list = new List<Expression<Func<Entities.ContratSousTraitance, bool>>>
		{
			e => !e.Deleted && e.Enabled && e.Statut != EStatutContratSousTraitance.Archive
		};
		Expression<Func<Entities.ContratSousTraitance, bool>> multicritereExpression = GetMulticritereExpression();
		if (multicritereExpression != null)
		{
			list.Add(multicritereExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> dateGenerationExpression = GetDateGenerationExpression();
		if (dateGenerationExpression != null)
		{
			list.Add(dateGenerationExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> tdbsExpression = GetTdbsExpression();
		if (tdbsExpression != null)
		{
			list.Add(tdbsExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> demandeursExpression = GetDemandeursExpression();
		if (demandeursExpression != null)
		{
			list.Add(demandeursExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> servicesExpression = GetServicesExpression();
		if (servicesExpression != null)
		{
			list.Add(servicesExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> agencesExpression = GetAgencesExpression();
		if (agencesExpression != null)
		{
			list.Add(agencesExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> receptionsExpression = GetReceptionsExpression();
		if (receptionsExpression != null)
		{
			list.Add(receptionsExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> raisonSocialeExpression = GetRaisonSocialeExpression();
		if (raisonSocialeExpression != null)
		{
			list.Add(raisonSocialeExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> codeSiteNomSiteExpression = GetCodeSiteNomSiteExpression();
		if (codeSiteNomSiteExpression != null)
		{
			list.Add(codeSiteNomSiteExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> numeroAffaireExpression = GetNumeroAffaireExpression();
		if (numeroAffaireExpression != null)
		{
			list.Add(numeroAffaireExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> numeroDeCommandeExpression = GetNumeroDeCommandeExpression();
		if (numeroDeCommandeExpression != null)
		{
			list.Add(numeroDeCommandeExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> mesDemandesExpression = GetMesDemandesExpression();
		if (mesDemandesExpression != null)
		{
			list.Add(mesDemandesExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> showDPast20Expression = GetShowDPast20Expression();
		if (showDPast20Expression != null)
		{
			list.Add(showDPast20Expression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> statusExpression = GetStatusExpression();
		if (statusExpression != null)
		{
			list.Add(statusExpression);
		}
		Expression<Func<Entities.ContratSousTraitance, bool>> filterAgenceExpression = GetFilterAgenceExpression();
		if (filterAgenceExpression != null)
		{
			list.Add(filterAgenceExpression);
		}
		if (!list.Any())
		{
			return e => true;
		}
		// The predicates collected above are joined by CombineWithAnd. To add a filter, write a
		// builder that returns null when its input is unused, then add its result to the list
		// above.
		return list.ToArray().CombineWithAnd();
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetMulticritereExpression()
	{
		if (string.IsNullOrEmpty(Multicritere))
		{
			return null;
		}
		// The search text is lowercased and trimmed once, so "  AB12 " becomes "ab12". Each
		// candidate field is lowercased and trimmed too, and a match on any one keeps the
		// contract: the composed CST reference, establishment name, order number, site code,
		// creator name parts or case number.
		string trimedMulticritere = Multicritere.ToLower().Trim();
		return e => ("CST-" + e.NumeroBuAdresseDeFacturation + "-" + e.Numero).ToLower().Trim().Contains(trimedMulticritere) || e.Etablissement.Nom.ToLower().Trim().Contains(trimedMulticritere) || e.NumeroDeCommande.ToLower().Trim()
			.Contains(trimedMulticritere) || e.CodeSite.ToLower().Trim().Contains(trimedMulticritere) || e.Createur.Nom.ToLower().Trim().Contains(trimedMulticritere) || e.Createur.Prenom.ToLower().Trim().Contains(trimedMulticritere) || e.NumAffaire.ToLower().Trim().Contains(trimedMulticritere);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetDateGenerationExpression()
	{
		if (!DateGeneration.HasValue)
		{
			return null;
		}
		// Widens the chosen day to the window between its midnight and the next midnight, so a
		// value at 14:30 keeps contracts created within that calendar day. Both bounds are strict,
		// so a creation at exactly that day's 00:00 falls outside.
		DateTime dateMin = DateGeneration.Value.Date;
		DateTime dateMax = DateGeneration.Value.Date.AddDays(1);
		return e => e.Contrat.Creation > dateMin && e.Contrat.Creation < dateMax;
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetDemandeursExpression()
	{
		if (Demandeurs == null || !Demandeurs.Any())
		{
			return null;
		}
		// The lambda reads Demandeurs through this instance rather than a copy, so the list used
		// is the one held when the expression is evaluated. The other list filters work the same
		// way, while Multicritere and the date bounds are copied into locals first.
		return c => Demandeurs.Contains(c.CreateurId);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetServicesExpression()
	{
		if (IdTdbServices == null || !IdTdbServices.Any())
		{
			return null;
		}
		// Matches IdTdbServices against IdTableauDeBord, the same property GetTdbsExpression
		// checks. When both lists are set, a contract must appear in both.
		return c => IdTdbServices.Contains(c.IdTableauDeBord);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetTdbsExpression()
	{
		if (Tdbs == null || !Tdbs.Any())
		{
			return null;
		}
		return c => Tdbs.Contains(c.IdTableauDeBord);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetAgencesExpression()
	{
		if (Agences == null || !Agences.Any())
		{
			return null;
		}
		return c => Agences.Contains(c.AgenceEntite);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetReceptionsExpression()
	{
		if (Receptions == null || !Receptions.Any())
		{
			return null;
		}
		List<Expression<Func<Entities.ContratSousTraitance, bool>>> list = new List<Expression<Func<Entities.ContratSousTraitance, bool>>>();
		foreach (EStatutReceptionCST type in Receptions)
		{
			// In C#, each foreach pass gets its own loop variable, so every lambda keeps its own
			// status value. CombineWithOr then joins these equalities, so a contract matches when
			// it has any listed reception status.
			list.Add(e => e.StatutReception == type);
		}
		return list.ToArray().CombineWithOr();
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetRaisonSocialeExpression()
	{
		if (RaisonSociale == null || !RaisonSociale.Any())
		{
			return null;
		}
		return c => c.Etablissement.Nom.ToLower().Contains(RaisonSociale.ToLower().Trim());
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetCodeSiteNomSiteExpression()
	{
		if (string.IsNullOrEmpty(CodeSiteNomSite))
		{
			return null;
		}
		return c => c.CodeSite.ToLower().Contains(CodeSiteNomSite.ToLower().Trim());
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetNumeroAffaireExpression()
	{
		if (string.IsNullOrEmpty(NumeroAffaire))
		{
			return null;
		}
		return c => c.NumAffaire.ToLower().Trim().Contains(NumeroAffaire.ToLower().Trim());
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetNumeroDeCommandeExpression()
	{
		if (string.IsNullOrEmpty(NumeroDeCommande))
		{
			return null;
		}
		// Unlike the other text filters, the order number is compared for plain equality, with no
		// lowercasing, trimming or partial match.
		return c => c.NumeroDeCommande == NumeroDeCommande;
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetMesDemandesExpression()
	{
		if (!MesDemandes)
		{
			return null;
		}
		return e => e.Createur.Identifiant == Identifiant;
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetShowDPast20Expression()
	{
		if (ShowDPast20)
		{
			return null;
		}
		// Applies when ShowDPast20 is false, which is the default. Contracts without an order or
		// without a full-reception date stay in the results. Others stay only if that date is
		// later than 20 days before the current UTC time, so a contract fully received 25 days ago
		// is hidden.
		return e => e.Commande == null || e.Commande.DateReceptionTotal == null || e.Commande.DateReceptionTotal > DateTime.UtcNow.AddDays(-20);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetStatusExpression()
	{
		if (Statuts == null || !Statuts.Any())
		{
			return null;
		}
		return e => Statuts.Contains(e.Statut);
	}

	private Expression<Func<Entities.ContratSousTraitance, bool>> GetFilterAgenceExpression()
	{
		// Unlike the other builders, this one is always added. A contract passes if its
		// AgenceEntite is in AgenceIds or if the current Identifiant created it, so with the
		// default empty AgenceIds only the user's own contracts remain.
		return e => AgenceIds.Contains(e.AgenceEntite) || e.Createur.Identifiant == Identifiant;
	}

	/// <summary>
	/// Resets the editable inputs, including the four default statuses and the 20-day rule.
	/// Identifiant, AgenceIds and ShowDisabledServiceTdb are left as they are.
	/// </summary>
	public void ReinitFilters()
	{
		Multicritere = null;
		Statuts = new EStatutContratSousTraitance[]
		{
			EStatutContratSousTraitance.Broullion,
			EStatutContratSousTraitance.Valide,
			EStatutContratSousTraitance.Avalider,
			EStatutContratSousTraitance.Refuse
		};
		DateGeneration = null;
		MesDemandes = false;
		Demandeurs = Array.Empty<string>();
		Services = Array.Empty<string>();
		Agences = Array.Empty<string>();
		IdTdbServices = Array.Empty<string>();
		Tdbs = Array.Empty<string>();
		Receptions = Array.Empty<EStatutReceptionCST>();
		RaisonSociale = null;
		NumeroAffaire = null;
		CodeSiteNomSite = null;
		NumeroDeCommande = null;
		ShowDPast20 = false;
	}

	public IFilterData GetNewFilterEmpty()
	{
		// With an empty status list, GetStatusExpression returns null, so no status restriction
		// applies beyond the base exclusion of archived contracts. All other inputs keep their
		// declared defaults.
		return new ContratSousTraitanceFilterData
		{
			Statuts = new List<EStatutContratSousTraitance>()
		};
	}
}
