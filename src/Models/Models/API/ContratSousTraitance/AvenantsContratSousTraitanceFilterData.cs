/*
 * Builds the query specification for listing the archived amendments of one group. The criteria
 * keep contracts whose IdGroupAvenant equals this filter's value and whose status is Archive, and
 * the order follows the grid's chosen column.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System.Linq.Expressions;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class AvenantsContratSousTraitanceFilterData : ADataGridFilterData, IContratSousTraitanceFilter
{
	public string IdGroupAvenant { get; set; }

	public IEnumerable<string> Services { get; set; }

	public IEnumerable<string> IdTdbServices { get; set; }

	public Specification<Entities.ContratSousTraitance> GetSpecification()
	{
		Specification<Entities.ContratSousTraitance> specification = new Specification<Entities.ContratSousTraitance>
		{
			Criteria = cst => cst.IdGroupAvenant == IdGroupAvenant && cst.Statut == EStatutContratSousTraitance.Archive
		};
		specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
		specification.AsSplitQuery = true;
		return specification;
	}

	private Expression<Func<Entities.ContratSousTraitance, object>> GetOrderByExpression()
	{
		if (OrderedBy == null)
		{
			return e => e.Id;
		}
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
}
