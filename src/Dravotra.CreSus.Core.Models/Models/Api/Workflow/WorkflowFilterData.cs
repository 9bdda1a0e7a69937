/*
 * Builds the query specification that lists workflows in a data grid, from the current user, the
 * chosen display mode and the user's filter inputs. GetSpecification sets eager loading, picks the
 * sort key from OrderField and attaches the one predicate built by GenerateCriteria. That
 * predicate ANDs general visibility rules, the user's filter fields and a rule for the display
 * mode. For every mode except MesDemandes it also ANDs an amount-threshold rule and a dashboard
 * rule. The six category properties read and write through UserFilter, so UserFilter must stay
 * non-null.
 */
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api.Workflow;

public class WorkflowFilterData : ADataGridFilterData, IActiviteFilterData, IFilterData<AbstractWorkflow>, IFilterData
{
    /// <summary>
    /// Chooses which mode rule GenerateCriteria adds; a value outside the four handled cases makes
    /// GenerateCriteria throw NotSupportedException.
    /// </summary>
    public AffichageWorkflow Affichage { get; set; }
    /// <summary>
    /// Its Id is read by the MonWorkflow, NMoinsUn and MesDemandes rules. The threshold rule reads
    /// its agency links and treats a null User as having no links.
    /// </summary>
    public Utilisateur User { get; set; }
    /// <summary>
    /// Passed to WorkflowHelper to get the validation step kinds that each display mode shows.
    /// </summary>
    public IEnumerable<string> UserRoles { get; set; }
    /// <summary>
    /// A workflow with an agency is kept only if that agency is in this list; a workflow with no
    /// agency always passes.
    /// </summary>
    public IEnumerable<string> UserAgences { get; set; }

    /// <summary>
    /// Read only when FilterTableauDeBord is true and the display mode is not MesDemandes.
    /// </summary>
    public IEnumerable<string> TableauDeBords { get; set; }

    /// <summary>
    /// These six properties hold no state of their own, so values set here are the ones
    /// GetFamillesExpression reads from UserFilter.
    /// </summary>
    public IEnumerable<string> TypeFournisseurPrincipales { get => UserFilter.TypeFournisseurPrincipales; set => UserFilter.TypeFournisseurPrincipales = value; }
    public IEnumerable<string> FamillePrincipales { get => UserFilter.FamillePrincipales; set => UserFilter.FamillePrincipales = value; }
    public IEnumerable<string> SousFamillePrincipales { get => UserFilter.SousFamillePrincipales; set => UserFilter.SousFamillePrincipales = value; }

    public IEnumerable<string> TypeFournisseurSecondaires { get => UserFilter.TypeFournisseurSecondaires; set => UserFilter.TypeFournisseurSecondaires = value; }
    public IEnumerable<string> FamilleSecondaires { get => UserFilter.FamilleSecondaires; set => UserFilter.FamilleSecondaires = value; }
    public IEnumerable<string> SousFamilleSecondaires { get => UserFilter.SousFamilleSecondaires; set => UserFilter.SousFamilleSecondaires = value; }

    public WorkflowUserFilterData UserFilter { get; set; } = new();

    /// <summary>
    /// Both flags default to true and take effect only outside MesDemandes, because that case
    /// returns before they are checked.
    /// </summary>
    public bool FilterSeuil { get; set; } = true;
    public bool FilterTableauDeBord { get; set; } = true;

    /// <summary>
    /// Falls back to Numero when OrderedBy is null or OrderField is not one of the listed keys.
    /// Siret sorts on Siren followed by Nic as one string, and Demandeur sorts on last name
    /// followed by first name.
    /// </summary>
    public Expression<Func<AbstractWorkflow, object>> GetOrderByExpression()
    {
        return OrderedBy == null
            ? c => c.Numero
            : (OrderField switch
            {
                "Numero" => c => c.Numero,
                "TypeDemande" => c => c.Type,
                "Type" => c => c.Fournisseur.SousFamille.Famille.TypeFournisseur.Nom,
                "Famille" => c => c.Fournisseur.SousFamille.Famille.Nom,
                "SousFamille" => c => c.Fournisseur.SousFamille.Nom,
                "RaisonSociale" => c => c.Fournisseur.Nom,
                "Siret" => c => c.Fournisseur.Siren + c.Fournisseur.Nic,
                "NumOperis" => c => c.Fournisseur.NumOperis,
                "MontantTotal" => c => c.Montant,
                "CodeSite" => c => c.CodeSite,
                "NumAffaire" => c => c.NumAffaire,
                "DateDeTravaux" => c => c.DateDeTravaux,
                "Date" => c => c.Creation,
                "StatutString" => c => c.Statut,
                "Demandeur" => c => c.Createur.Nom + c.Createur.Prenom,
                _ => c => c.Numero,
            });
    }

    /// <summary>
    /// The supplier's full category chain, the creator and every step are loaded together with the
    /// filtered and ordered workflows.
    /// </summary>
    public Specification<AbstractWorkflow> GetSpecification()
    {
        Specification<AbstractWorkflow> specification = new Specification<AbstractWorkflow>();

        specification.Include(w => w.Fournisseur.SousFamille.Famille.TypeFournisseur);
        specification.Include(w => w.Createur);
        specification.Include(w => w.Etapes)
            .ThenInclude(e => e.Valideur);
        // Etapes is included a second time so that this ThenInclude starts again from the steps,
        // which loads both Valideur and ValideurLinks for each step.
        specification.Include(w => w.Etapes)
            .ThenInclude(e => e.ValideurLinks);
        specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
        specification.Criteria = GenerateCriteria();
        specification.AsSplitQuery = true;

        return specification;
    }

    /// <summary>
    /// Rules are collected in this order: general, filter fields, display mode, then threshold and
    /// dashboard. All of them are joined with AND.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GenerateCriteria()
    {
        List<Expression<Func<AbstractWorkflow, bool>>> allCriterias = GetGeneralCriterias();
        allCriterias.Add(GetFiltersCriteria());

        switch (Affichage)
        {
            case AffichageWorkflow.MonWorkflow:
                allCriterias.Add(GetMonWorkflowCriteria());
                break;
            case AffichageWorkflow.NMoinsUn:
                allCriterias.Add(GetNMoinsUnCriteria());
                break;
            case AffichageWorkflow.Historique:
                allCriterias.Add(GetHistoriqueCriteria());
                break;
            case AffichageWorkflow.MesDemandes:
                allCriterias.Add(GetMesDemandesCriteria());
                // MesDemandes returns here, so a user's own requests are not limited by amount
                // threshold or dashboard.
                return LinQUtils.CombineWithAnd(allCriterias.ToArray());
            default:
                throw new NotSupportedException();
        }

        if (FilterSeuil)
        {
            // A workflow passes if its amount is null or not positive, or if one of the user's
            // agency links matches its agency with an amount within that link's Seuil. Example: a
            // link to agency A with Seuil 1000 lets an amount of 800 in A pass, fails 1500 in A,
            // and always lets 0 pass.
            List<Expression<Func<AbstractWorkflow, bool>>> seuilCriterias = [w => w.Montant == null || w.Montant <= 0];
            foreach (UserAgenceLink ual in User?.UserAgenceLinks ?? new List<UserAgenceLink>())
            {
                // Each loop pass captures its own ual, so each OR branch tests against its own
                // agency link.
                seuilCriterias.Add(w => ual.IdAgence == w.Agence && w.Montant <= ual.Seuil);
            }

            allCriterias.Add(LinQUtils.CombineWithOr(seuilCriterias.ToArray()));
        }

        if (FilterTableauDeBord)
        {
            // Workflows with no dashboard always pass.
            allCriterias.Add(w => w.TableauDeBordId == null || TableauDeBords.Contains(w.TableauDeBordId));
        }

        return LinQUtils.CombineWithAnd(allCriterias.ToArray());
    }

    /// <summary>
    /// The current step is the step with the lowest Order among those still AValider. The workflow
    /// must be AValider, its current step's kind must be among those the user's roles cover, and
    /// the user must be one of that step's linked validators.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetMonWorkflowCriteria()
    {
        IEnumerable<EWorkflowValidation> validationsMonWorkflow = WorkflowHelper.GetEtapesMonWorkflow(UserRoles);

        return w => w.Statut == EStatutWorkflow.AValider && validationsMonWorkflow.Contains(w.Etapes.FirstOrDefault(e => e.Order == w.Etapes.Where(e => e.Statut == EStatutWorkflow.AValider).Min(e => e.Order)).Validation) &&
            w.Etapes.FirstOrDefault(e => e.Order == w.Etapes.Where(e => e.Statut == EStatutWorkflow.AValider).Min(e => e.Order)).ValideurLinks.Any(v => v.IdValideur == User.Id);
    }

    /// <summary>
    /// Same current-step test as MonWorkflow, but the user must not be one of the linked
    /// validators. This lists pending steps of a kind the user's roles cover that are assigned to
    /// other people.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetNMoinsUnCriteria()
    {
        IEnumerable<EWorkflowValidation> validationsNMoinsUn = WorkflowHelper.GetEtapesNMoinsUn(UserRoles);

        return w => w.Statut == EStatutWorkflow.AValider && validationsNMoinsUn.Contains(w.Etapes.FirstOrDefault(e => e.Order == w.Etapes.Where(e => e.Statut == EStatutWorkflow.AValider).Min(e => e.Order)).Validation) &&
            !w.Etapes.FirstOrDefault(e => e.Order == w.Etapes.Where(e => e.Statut == EStatutWorkflow.AValider).Min(e => e.Order)).ValideurLinks.Any(v => v.IdValideur == User.Id);
    }

    /// <summary>
    /// Matches a pending workflow whose current step kind is in the role's history list. It also
    /// matches a finished workflow (Validee or Refusee) with any step of a kind from
    /// WorkflowHelper.GetEtapes for the user's roles.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetHistoriqueCriteria()
    {
        IEnumerable<EWorkflowValidation> validationsHistorique = WorkflowHelper.GetEtapesHistorique(UserRoles);
        IEnumerable<EWorkflowValidation> userHistorique = WorkflowHelper.GetEtapes(UserRoles);

        return w => (w.Statut == EStatutWorkflow.AValider && validationsHistorique.Contains(w.Etapes.FirstOrDefault(e => e.Order == w.Etapes.Where(e => e.Statut == EStatutWorkflow.AValider).Min(e => e.Order)).Validation)) ||
            ((w.Statut == EStatutWorkflow.Validee || w.Statut == EStatutWorkflow.Refusee) && w.Etapes.Select(e => e.Validation).Any(v => userHistorique.Contains(v)));
    }

    private Expression<Func<AbstractWorkflow, bool>> GetMesDemandesCriteria()
    {
        return w => w.CreateurId == User.Id;
    }

    private List<Expression<Func<AbstractWorkflow, bool>>> GetGeneralCriterias()
    {
        // The first rule drops deleted or disabled workflows. The second applies the user's agency
        // visibility.
        return [w => w.Deleted != true && w.Enabled == true, w => w.Agence == null || UserAgences.Contains(w.Agence)];
    }

    /// <summary>
    /// Each non-empty filter field adds one rule and all of them are ANDed. With no field set the
    /// result is an always-true predicate, so the caller always gets a usable expression. Text
    /// fields match as substrings after both sides are lowercased and trimmed.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetFiltersCriteria()
    {
        List<Expression<Func<AbstractWorkflow, bool>>> criterias = new();

        criterias.AddRange(GetFamillesExpression());

        if (!string.IsNullOrWhiteSpace(UserFilter.RaisonSocialeSiret))
        {
            // Matches either the supplier name or Siren followed by Nic, so one box accepts a name
            // or a partial SIRET. For example, "12345" matches a Siren beginning with those
            // digits.
            criterias.Add(w => w.Fournisseur.Nom.ToLower().Trim().Contains(UserFilter.RaisonSocialeSiret.ToLower().Trim()) ||
                (w.Fournisseur.Siren + w.Fournisseur.Nic)
                .ToLower().Trim().Contains(UserFilter.RaisonSocialeSiret.ToLower().Trim()));
        }

        // Null or non-positive numbers are ignored and do not filter on Numero.
        if (UserFilter.Numero != null && UserFilter.Numero > 0)
        {
            criterias.Add(w => w.Numero == UserFilter.Numero);
        }

        if (!string.IsNullOrWhiteSpace(UserFilter.RaisonSociale))
        {
            criterias.Add(w => w.Fournisseur.Nom.ToLower().Trim().Contains(UserFilter.RaisonSociale.ToLower().Trim()));
        }

        if (!string.IsNullOrWhiteSpace(UserFilter.Siren))
        {
            criterias.Add(w => w.Fournisseur.Siren.ToLower().Trim().Contains(UserFilter.Siren.Trim().ToLower().Trim()));
        }

        if (!string.IsNullOrWhiteSpace(UserFilter.DemandeurId))
        {
            criterias.Add(w => w.CreateurId.ToLower().Trim().Contains(UserFilter.DemandeurId));
        }

        if (!string.IsNullOrWhiteSpace(UserFilter.NumOperis))
        {
            criterias.Add(w => w.Fournisseur.NumOperis.ToLower().Trim().Contains(UserFilter.NumOperis.ToLower().Trim()));
        }

        // An empty or null list adds no rule; it does not exclude every workflow.
        if (UserFilter.Agences != null && UserFilter.Agences.Any())
        {
            criterias.Add(w => UserFilter.Agences.Contains(w.Agence));
        }

        if (UserFilter.Statuts != null && UserFilter.Statuts.Any())
        {
            criterias.Add(w => UserFilter.Statuts.Contains(w.Statut));
        }

        return criterias.Count == 0 ? w => true : LinQUtils.CombineWithAnd(criterias.ToArray());
    }

    /// <summary>
    /// Each of the six category groups gives an OR over its selected ids, or null when nothing is
    /// selected; only the non-null ones are returned for the caller to AND. Example: Familles {F1,
    /// F2} with SousFamilles {S1} requires (F1 or F2) and S1.
    /// </summary>
    private List<Expression<Func<AbstractWorkflow, bool>>> GetFamillesExpression()
    {
        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new List<Expression<Func<AbstractWorkflow, bool>>>();
        Expression<Func<AbstractWorkflow, bool>> expression = GetPrincipaleTypeFournisseurSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        expression = GetPrincipaleFamillesSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        expression = GetPrincipaleSousFamillesSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        expression = GetSecondaireTypeFournisseurSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        expression = GetSecondaireFamillesSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        expression = GetSecondaireSousFamillesSelectedExpression();
        if (expression != null)
        {
            expressions.Add(expression);
        }

        return expressions;
    }

    /// <summary>
    /// Principal rules test the supplier's own sub-family chain.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetPrincipaleSousFamillesSelectedExpression()
    {
        if (UserFilter.SousFamillePrincipales is null || !UserFilter.SousFamillePrincipales.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string sousFamille in UserFilter.SousFamillePrincipales)
        {
            expressions.Add(e => e.Fournisseur.SousFamilleId == sousFamille);
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    private Expression<Func<AbstractWorkflow, bool>> GetPrincipaleFamillesSelectedExpression()
    {
        if (UserFilter.FamillePrincipales is null || !UserFilter.FamillePrincipales.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string famille in UserFilter.FamillePrincipales)
        {
            // The null check on SousFamille keeps a supplier with no sub-family from matching any
            // principal family.
            expressions.Add(e => e.Fournisseur.SousFamille != null && e.Fournisseur.SousFamille.FamilleId == famille);
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    private Expression<Func<AbstractWorkflow, bool>> GetPrincipaleTypeFournisseurSelectedExpression()
    {
        if (UserFilter.TypeFournisseurPrincipales is null || !UserFilter.TypeFournisseurPrincipales.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string fournisseur in UserFilter.TypeFournisseurPrincipales)
        {
            expressions.Add(e => e.Fournisseur.SousFamille.Famille.IdTypeFournisseur == fournisseur);
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    /// <summary>
    /// Secondary rules match when any of the supplier's secondary activities has one of the
    /// selected ids, so one supplier can match through several activities.
    /// </summary>
    private Expression<Func<AbstractWorkflow, bool>> GetSecondaireSousFamillesSelectedExpression()
    {
        if (UserFilter.SousFamilleSecondaires is null || !UserFilter.SousFamilleSecondaires.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string sousFamille in UserFilter.SousFamilleSecondaires)
        {
            expressions.Add(e => e.Fournisseur.ActiviteSecondaires.Any(a => a.SousFamilleId == sousFamille));
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    private Expression<Func<AbstractWorkflow, bool>> GetSecondaireFamillesSelectedExpression()
    {
        if (UserFilter.FamilleSecondaires is null || !UserFilter.FamilleSecondaires.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string famille in UserFilter.FamilleSecondaires)
        {
            expressions.Add(e => e.Fournisseur.ActiviteSecondaires.Any(a => a.SousFamille.FamilleId == famille));
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    private Expression<Func<AbstractWorkflow, bool>> GetSecondaireTypeFournisseurSelectedExpression()
    {
        if (UserFilter.TypeFournisseurSecondaires is null || !UserFilter.TypeFournisseurSecondaires.Any())
        {
            return null;
        }

        List<Expression<Func<AbstractWorkflow, bool>>> expressions = new();
        foreach (string fournisseur in UserFilter.TypeFournisseurSecondaires)
        {
            expressions.Add(e => e.Fournisseur.ActiviteSecondaires.Any(a => a.SousFamille.Famille.IdTypeFournisseur == fournisseur));
        }

        return LinQUtils.CombineWithOr(expressions.ToArray());
    }

    public void ReinitFilters()
    {
        // Always throws, so a caller cannot reset this filter in place.
        throw new NotSupportedException("Pas utilisé dans ce cas");
    }

    public IFilterData GetNewFilterEmpty()
    {
        // The new instance has both filter flags true and an empty UserFilter, so its category
        // properties are ready to use.
        return new WorkflowFilterData();
    }
}
