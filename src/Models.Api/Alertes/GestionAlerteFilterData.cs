/*
 * Builds the specification behind the alert management grid. GetSpecification eagerly loads filter
 * links, user links, the condition and the creator. It sorts with GetOrderByExpression and filters
 * with GetFiltersCriteria. That criteria keeps only non-deleted alerts whose AlerteMereId is null
 * and, when Agences has entries, ANDs in the test from GetAgencesExpression. ReinitFilters sets
 * Agences to null, which turns that test off.
 */
using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.LinQ;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

public class GestionAlerteFilterData : ADataGridFilterData, IFilterData<Entities.Alerte>
{
    public IEnumerable<string> Agences { get; set; } = new List<string>();

    
    public Expression<Func<Entities.Alerte, Object>> GetOrderByExpression()
    {
        if (OrderedBy is null)
            return e => e.Id;

        // "Createur" sorts by last name and first name joined with no separator. Alerts without a
        // creator sort under the literal "Système". Unknown field names fall back to Id.
        var orderByExpression = OrderField switch
        {
            "Intitule" => (Expression<Func<Entities.Alerte, Object>>)(e =>  e.Nom),
            "Createur" => (Expression<Func<Entities.Alerte, Object>>)(e =>  e.Createur != null ? e.Createur.Nom + e.Createur.Prenom : "Système"),
            "Frequence" => (Expression<Func<Entities.Alerte, Object>>)(e =>  e.Frequence),
            _ => (Expression<Func<Entities.Alerte, Object>>)(e => e.Id),
        };
        return orderByExpression;
    }

    public Specification<Entities.Alerte>  GetSpecification()
    {
        Specification<Entities.Alerte> specification = new();
        specification.Include(e=> e.AlerteFilterLinks).ThenInclude(a=>a.TypeFournisseur);
        specification.Include(e=> e.AlerteFilterLinks).ThenInclude(a=>a.Famille);
        specification.Include(e=> e.AlerteFilterLinks).ThenInclude(a=>a.SousFamille);
        specification.Include(e=> e.AlerteUserLinks).ThenInclude(a=>a.Utilisateur);
        specification.Include(e=> e.Condition);
        specification.Include(e=> e.Createur);
        specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
        specification.Criteria = GetFiltersCriteria();
       
        return specification;
    }

    /// <remarks>
    /// Filtre sur <see cref="Entities.Alerte.Deleted"/>.<br/>
    /// Défini par <see cref="GetAgencesExpression"/>.
    /// </remarks>
    private Expression<Func<Entities.Alerte, bool>> GetFiltersCriteria()
    {
        List<Expression<Func<Entities.Alerte, bool>>> criteria = new()
        {
            e => e.Deleted == false && e.AlerteMereId == null,
        };
        if (GetAgencesExpression() is { } agenceFilter)
        {
            criteria.Add(agenceFilter);
        }
        if (!criteria.Any())
        {
            return e => true;
        }
        return LinQUtils.CombineWithAnd(criteria.ToArray());
    }


    private Expression<Func<Entities.Alerte, bool>>? GetAgencesExpression()
    {
        if (Agences == null || !Agences.Any())
        {
            return null;
        }

        List<Expression<Func<Entities.Alerte, bool>>> criteria = new();
        foreach (string agence in Agences)
        {
            // Commas are wrapped around both sides so only whole entries match. With AgencesFilter
            // "A1,A12", the text ",A1,A12," contains ",A12," but not ",A,". An alert whose
            // AgencesFilter is null passes for any agency.
            criteria.Add(a => ("," + a.AgencesFilter + ",").Contains("," + agence + ",") || a.AgencesFilter == null);
        }
        // The agency tests are OR-combined, so an alert listing any one selected agency passes.
        return LinQUtils.CombineWithOr(criteria.ToArray());

    }

    public void ReinitFilters()
    {
        Agences = null;
    }

    public IFilterData GetNewFilterEmpty()
    {
        return new GestionAlerteFilterData();
    }
}
