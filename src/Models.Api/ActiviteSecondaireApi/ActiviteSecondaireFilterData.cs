/*
 * Builds the query specification for a data grid of ActiviteSecondaire rows. GetSpecification
 * loads related entities, sorts with GetOrderByExpression and keeps only rows whose
 * EtablissementId equals this filter's EtablissementId. Sorting reads the OrderedBy and OrderField
 * values inherited from ADataGridFilterData.
 */
using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Api.ActiviteSecondaireApi;

public class ActiviteSecondaireFilterData : ADataGridFilterData, IFilterData<ActiviteSecondaire>
{
	public string? EtablissementId { get; set; }
	public IEnumerable<string>? TypeFournisseurs { get; set; }
	public IEnumerable<string>? Familles { get; set; }
	public IEnumerable<string>? SousFamilles { get; set; }

	/// <summary>
	/// Returns a fresh instance with every property unset, so no establishment or list value
	/// carries over.
	/// </summary>
	public IFilterData GetNewFilterEmpty()
	{
		return new ActiviteSecondaireFilterData();
	}


	public Expression<Func<ActiviteSecondaire, object>> GetOrderByExpression()
	{
		if (OrderedBy is null)
			return c=> c.Id;

		// Maps grid column names to navigation paths. Any other name, for example "Nom", sorts by
		// Id, the same as when no sort is set.
		var orderByExpression = OrderField switch
		{
			"TypeName" => (Expression<Func<ActiviteSecondaire, Object>>)(c => c.SousFamille.Famille.TypeFournisseur.Nom),
			"FamilleName" => (Expression<Func<ActiviteSecondaire, Object>>)(c => c.SousFamille.Famille.Nom),
			"SousFamilleName" => (Expression<Func<ActiviteSecondaire, Object>>)(c => c.SousFamille.Nom),
			_ => (Expression<Func<ActiviteSecondaire, Object>>)(c => c.Id),
		};
		return orderByExpression;
	}

	public Specification<ActiviteSecondaire> GetSpecification()
	{
		Specification<ActiviteSecondaire> specification = new Specification<ActiviteSecondaire>();
		specification.Include(c=> c.Etablissement.SousFamille.Famille.TypeFournisseur);
        specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
        specification.Criteria = a => a.EtablissementId == EtablissementId;
		return specification;
		
	}

	public void ReinitFilters()
	{
		// Resetting is not offered for this filter, so any call ends in NotSupportedException.
		throw new NotSupportedException("Pas utilisé dans ce cas");
	}
}
