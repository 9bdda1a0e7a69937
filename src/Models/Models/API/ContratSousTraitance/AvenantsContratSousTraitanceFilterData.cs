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
			Criteria = (Entities.ContratSousTraitance cst) => cst.IdGroupAvenant == IdGroupAvenant && cst.Statut == EStatutContratSousTraitance.Archive
		};
		specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
		specification.AsSplitQuery = true;
		return specification;
	}

	private Expression<Func<Entities.ContratSousTraitance, object>> GetOrderByExpression()
	{
		if (OrderedBy == null)
		{
			return (Entities.ContratSousTraitance e) => e.Id;
		}
		return OrderField switch
		{
			"Numero" => (Entities.ContratSousTraitance e) => e.Numero,
			"NumAvenant" => (Entities.ContratSousTraitance e) => e.NumeroAvenant,
			"Demandeur" => (Entities.ContratSousTraitance e) => e.Createur.Nom + e.Createur.Prenom,
			"Montant" => (Entities.ContratSousTraitance e) => e.Postes.Sum((Poste p) => (p.PrixUnitaire ?? 0.0) * (p.Quantite ?? 0.0)),
			"RaisonSociale" => (Entities.ContratSousTraitance e) => e.Etablissement.Nom,
			"Siret" => (Entities.ContratSousTraitance e) => e.Etablissement.Siren + e.Etablissement.Nic,
			"Operis" => (Entities.ContratSousTraitance e) => e.Etablissement.NumOperis,
			"Commande" => (Entities.ContratSousTraitance e) => e.NumeroDeCommande,
			"Statut" => (Entities.ContratSousTraitance e) => e.Statut,
			"CodeSite" => (Entities.ContratSousTraitance e) => e.CodeSite,
			"NumAffaire" => (Entities.ContratSousTraitance e) => e.NumAffaire,
			"DateGeneration" => (Entities.ContratSousTraitance e) => e.Contrat.Creation,
			_ => (Entities.ContratSousTraitance e) => e.Id,
		};
	}
}
