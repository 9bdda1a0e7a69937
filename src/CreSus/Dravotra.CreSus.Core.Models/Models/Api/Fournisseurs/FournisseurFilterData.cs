/*
 * Turns the supplier grid's filter settings into a query Specification over Etablissement. The
 * Specification holds an ordering key picked from the grid's sort field and one predicate, built
 * by passing a list of smaller expressions to CombineWithAnd. GetSpecification serves the grid and
 * GetSpecificationExcel the export. Both start from the same not-deleted, enabled base, then take
 * either the free-text search or the per-field filters, never both. Each list-valued filter
 * becomes an OR of equality tests, which is then AND-ed with the other filters. The text-filter
 * lambdas read the object's properties when the query is evaluated, not copies taken at build
 * time.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

using Hydra.LinQ;

using Nabu.Data.Querying;

using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs
{
    public class FournisseurFilterData : ADataGridFilterData, IFilterData<Etablissement>, IActiviteFilterData
    {
        public string? Siren { get; set; }
        public string? RaisonSociale { get; set; }
        public string? CodeGroupeContains { get; set; }
        public string? RechercheMultiCritere { get; set; }
        /// <summary>
        /// When set, selects one exact group code: the principal/group-lead restriction is dropped
        /// so every member of that group can match, and CodeGroupeContains is ignored.
        /// </summary>
        public string? HasCodeGroupe { get; set; }
        public string? NumOperis { get; set; }
        public string? NumEproc { get; set; }

        /// <summary>
        /// Maps the grid's sort column name to a key selector, falling back to Id when OrderedBy is
        /// null or OrderField is not recognised; for example "RaisonSociale" sorts on Nom, and
        /// "Type" on the supplier type code reached through SousFamille and Famille.
        /// </summary>
        public Expression<Func<Etablissement, object>> GetOrderByExpression()
        {
            if (OrderedBy == null) return e => e.Id;
            return OrderField switch
            {
                "Famille" => e => e.SousFamille.Famille.Code,
                "SousFamille" => e => e.SousFamille.Code,
                "Siren" => e => e.Siren,
                "Groupe" => e => e.CodeGroupe,
                "Statut" => e => e.Statut,
                "Type" => e => e.SousFamille.Famille.TypeFournisseur.Code,
                "RaisonSociale" => e => e.Nom,
                "NumOperis" => e => e.NumOperis,
                "NumEproc" => e => e.NumEproc,
                _ => e => e.Id,
            };
        }

        /// <summary>
        /// Grid query: the sort from GetOrderByExpression in the direction given by
        /// IsOrderByDescending, plus the predicate from GenerateCriteria.
        /// </summary>
        public Specification<Etablissement> GetSpecification()
        {
            Specification<Etablissement> specification = new();
            specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
            specification.Criteria = GenerateCriteria();
            return specification;
        }
        private Expression<Func<Etablissement, bool>> GenerateCriteria()
        {
            List<Expression<Func<Etablissement, bool>>> criterias = GetGeneralCriterias();

            // A non-blank free-text search replaces the per-field filters entirely, so agence,
            // statut or Siren selections have no effect while RechercheMultiCritere has text.
            if (string.IsNullOrWhiteSpace(RechercheMultiCritere))
            {
                criterias.Add(GetFiltersCriteria());
            }
            else
            {
                criterias.Add(GetMulticriteresCriteria());
            }
            return criterias.ToArray().CombineWithAnd();
        }
        private List<Expression<Func<Etablissement, bool>>> GetGeneralCriterias()
        {
            // Every query starts by excluding deleted or disabled establishments.
            List<Expression<Func<Etablissement, bool>>> criterias = [e => !e.Deleted && e.Enabled];
            // With a group code chosen, stop here so all establishments of that group can match;
            // otherwise only principal rows that have no group code or are the group lead are
            // kept, so a group shows through its lead.
            if (!string.IsNullOrEmpty(HasCodeGroupe)) return criterias;
            criterias.Add(e => e.Principal && (string.IsNullOrWhiteSpace(e.CodeGroupe) || (!string.IsNullOrWhiteSpace(e.CodeGroupe) && e.IsGroupLead)));
            return criterias;
        }
        /// <summary>
        /// Export query: rows are sorted by Siren first, then by Principal, and only then by the
        /// grid's chosen column, which keeps establishments sharing a Siren next to each other.
        /// </summary>
        public Specification<Etablissement> GetSpecificationExcel()
        {
            Specification<Etablissement> specification = new();
            specification
                .OrderBy(e => e.Siren, false)
                .ThenBy(e => e.Principal, false)
                .ThenBy(GetOrderByExpression(), IsOrderByDescending);
            specification.Criteria = GenerateCriteriaExcel();
            return specification;
        }
        private Expression<Func<Etablissement, bool>> GenerateCriteriaExcel()
        {
            List<Expression<Func<Etablissement, bool>>> criterias = GetGeneralCriteriasExcel();

            if (string.IsNullOrWhiteSpace(RechercheMultiCritere))
            {
                criterias.Add(GetFiltersCriteria());
            }
            else
            {
                criterias.Add(GetMulticriteresCriteria());
            }
            return criterias.ToArray().CombineWithAnd();
        }
        /// <summary>
        /// Same as GetGeneralCriterias but without the Principal condition, so the export also
        /// includes non-principal establishments that have no group code or lead their group.
        /// </summary>
        private List<Expression<Func<Etablissement, bool>>> GetGeneralCriteriasExcel()
        {
            List<Expression<Func<Etablissement, bool>>> criterias = [e => !e.Deleted && e.Enabled];
            if (!string.IsNullOrEmpty(HasCodeGroupe)) return criterias;
            criterias.Add(e => string.IsNullOrWhiteSpace(e.CodeGroupe) || (!string.IsNullOrWhiteSpace(e.CodeGroupe) && e.IsGroupLead));
            return criterias;
        }

        private Expression<Func<Etablissement, bool>> GetMulticriteresCriteria()
        {
            // Normalises the search text in place, so the property keeps the normalised value
            // after this call; the lambda below reads the property itself when the query is
            // evaluated.
            RechercheMultiCritere = RechercheMultiCritere?.NormalizeString() ?? "";
            // Only group leads or establishments with a null group code are searched; a row
            // matches when any of the listed codes, names or numbers, lowered, contains the search
            // text.
            return e => (e.IsGroupLead || e.CodeGroupe == null) && (
                    e.SousFamille.Famille.TypeFournisseur.Code.ToLower().Contains(RechercheMultiCritere)
                    || e.SousFamille.Famille.Code.ToLower().Contains(RechercheMultiCritere)
                    || e.SousFamille.Famille.TypeFournisseur.Nom.ToLower().Contains(RechercheMultiCritere)
                    || e.SousFamille.Famille.Nom.ToLower().Contains(RechercheMultiCritere)
                    || e.CodeGroupe.ToLower().Contains(RechercheMultiCritere)
                    || e.Nom.ToLower().Contains(RechercheMultiCritere)
                    || e.Siren.ToLower().Contains(RechercheMultiCritere)
                    || e.NumEproc.ToLower().Contains(RechercheMultiCritere)
                    || e.NumOperis.ToLower().Contains(RechercheMultiCritere)
                    );
        }
        /// <summary>
        /// Each optional condition is added only when its input is set, and all are AND-ed.
        /// Example: Agences {"A","B"} and Statuts {Ouvert} give !Deleted &amp;&amp; Enabled
        /// &amp;&amp; (Agence == "A" || Agence == "B") &amp;&amp; Statut == Ouvert.
        /// </summary>
        private Expression<Func<Etablissement, bool>> GetFiltersCriteria()
        {
            List<Expression<Func<Etablissement, bool>>> criterias = [e => !e.Deleted && e.Enabled];
            Expression<Func<Etablissement, bool>>? criteria = GetAgenceSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetPrincipaleTypeFournisseurSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetPrincipaleFamillesSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetPrincipaleSousFamillesSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetSecondaireTypeFournisseurSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetSecondaireFamillesSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            criteria = GetSecondaireSousFamillesSelectedExpression();
            if (criteria != null) criterias.Add(criteria);
            // Exact group match, paired with GetGeneralCriterias skipping its principal filter
            // when this property is set.
            if (!string.IsNullOrWhiteSpace(HasCodeGroupe))
                criterias.Add(e => e.CodeGroupe == HasCodeGroupe);
            if (!string.IsNullOrWhiteSpace(Siren))
                criterias.Add(e => e.Siren!.ToLower().Trim().Contains(Siren.Trim().ToLower().Trim()));
            if (!string.IsNullOrWhiteSpace(RaisonSociale))
                criterias.Add(e => e.Nom!.ToLower().Trim().Contains(RaisonSociale!.ToLower().Trim()));
            // The partial group-code search applies only when no exact group code is chosen.
            if (!string.IsNullOrWhiteSpace(CodeGroupeContains) && string.IsNullOrWhiteSpace(HasCodeGroupe))
                criterias.Add(e => e.CodeGroupe!.ToLower().Trim().Contains(CodeGroupeContains.ToLower()));
            // Here the input is lowered but not trimmed, so leading or trailing spaces in
            // NumOperis or NumEproc stay part of the searched text.
            if (!string.IsNullOrWhiteSpace(NumOperis))
                criterias.Add(e => e.NumOperis!.ToLower().Trim().Contains(NumOperis.ToLower()));
            if (!string.IsNullOrWhiteSpace(NumEproc))
                criterias.Add(e => e.NumEproc!.ToLower().Trim().Contains(NumEproc.ToLower()));
            criteria = GetStatutExpression();
            if (criteria != null) criterias.Add(criteria);

            if (criterias.Any())
                return criterias.ToArray().CombineWithAnd();
            return e => true;
        }

        /// <summary>
        /// Matches on the establishment's own SousFamilleId and returns null when nothing is
        /// selected, so the caller adds no condition. A foreach loop variable is fresh on each
        /// iteration, so each lambda keeps its own value: {"X","Y"} gives SousFamilleId == "X" ||
        /// SousFamilleId == "Y".
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetPrincipaleSousFamillesSelectedExpression()
        {
            if (SousFamillePrincipales == null || !SousFamillePrincipales.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string sousFamille in SousFamillePrincipales)
                expressions.Add(e => e.SousFamilleId == sousFamille);

            return expressions.ToArray().CombineWithOr();
        }
        /// <summary>
        /// Same pattern one level up, on the family of the establishment's own sous-famille; the
        /// null check means establishments without a SousFamille never match.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetPrincipaleFamillesSelectedExpression()
        {
            if (FamillePrincipales == null || !FamillePrincipales.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string famille in FamillePrincipales)
                expressions.Add(e => e.SousFamille != null && e.SousFamille.FamilleId == famille);

            return expressions.ToArray().CombineWithOr();
        }
        /// <summary>
        /// Matches on the supplier type of the family behind the establishment's own sous-famille.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetPrincipaleTypeFournisseurSelectedExpression()
        {
            if (TypeFournisseurPrincipales == null || !TypeFournisseurPrincipales.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string fournisseur in TypeFournisseurPrincipales)
                expressions.Add(e => e.SousFamille.Famille.IdTypeFournisseur == fournisseur);

            return expressions.ToArray().CombineWithOr();
        }

        /// <summary>
        /// Secondary filters look through ActiviteSecondaires instead: an establishment matches
        /// when at least one of its secondary activities has a selected sous-famille.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetSecondaireSousFamillesSelectedExpression()
        {
            if (SousFamilleSecondaires == null || !SousFamilleSecondaires.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string sousFamille in SousFamilleSecondaires)
                expressions.Add(e => e.ActiviteSecondaires.Any(a => a.SousFamilleId == sousFamille));

            return expressions.ToArray().CombineWithOr();
        }
        /// <summary>
        /// Matches when any secondary activity's sous-famille belongs to a selected family.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetSecondaireFamillesSelectedExpression()
        {
            if (FamilleSecondaires == null || !FamilleSecondaires.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string famille in FamilleSecondaires)
                expressions.Add(e => e.ActiviteSecondaires.Any(a => a.SousFamille.FamilleId == famille));

            return expressions.ToArray().CombineWithOr();
        }
        /// <summary>
        /// Matches when any secondary activity leads, through its sous-famille and family, to a
        /// selected supplier type.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetSecondaireTypeFournisseurSelectedExpression()
        {
            if (TypeFournisseurSecondaires == null || !TypeFournisseurSecondaires.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string fournisseur in TypeFournisseurSecondaires)
                expressions.Add(e => e.ActiviteSecondaires.Any(a => a.SousFamille.Famille.IdTypeFournisseur == fournisseur));

            return expressions.ToArray().CombineWithOr();
        }

        /// <summary>
        /// Exact match on Agence against any selected value; null when no agence is selected.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetAgenceSelectedExpression()
        {
            if (Agences == null || !Agences.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (string agence in Agences)
                expressions.Add(e => e.Agence == agence);

            return expressions.ToArray().CombineWithOr();
        }

        /// <summary>
        /// With the default Statuts, only Ouvert or EnCours establishments pass; an empty or null
        /// list adds no status condition.
        /// </summary>
        private Expression<Func<Etablissement, bool>>? GetStatutExpression()
        {
            if (Statuts == null || !Statuts.Any()) return null;

            List<Expression<Func<Etablissement, bool>>> expressions = new();

            foreach (EStatutEtablissement statut in Statuts)
                expressions.Add(c => c.Statut == statut);

            return expressions.ToArray().CombineWithOr();
        }

        /// <summary>
        /// Restores the same defaults as a fresh instance, including the Ouvert and EnCours
        /// statuses; text filters become empty strings, which the IsNullOrWhiteSpace checks treat
        /// like null. HasCodeGroupe and the sort settings are left as they are.
        /// </summary>
        public void ReinitFilters()
        {
            TypeFournisseurPrincipales = new List<string>();
            FamillePrincipales = new List<string>();
            SousFamillePrincipales = new List<string>();
            TypeFournisseurSecondaires = new List<string>();
            FamilleSecondaires = new List<string>();
            SousFamilleSecondaires = new List<string>();
            RechercheMultiCritere = null;
            RaisonSociale = string.Empty;
            Siren = string.Empty;
            CodeGroupeContains = string.Empty;
            NumOperis = string.Empty;
            NumEproc = string.Empty;
            Statuts = new List<EStatutEtablissement>()
            {
                EStatutEtablissement.Ouvert,
                EStatutEtablissement.EnCours,
            };
            Agences = new List<string>();
        }

        /// <summary>
        /// Unlike a default instance, this one has no statuses selected, so GetStatutExpression
        /// adds no status condition.
        /// </summary>
        public IFilterData GetNewFilterEmpty() => new FournisseurFilterData()
        {
            Statuts = new List<EStatutEtablissement>()
        };
        public IEnumerable<string> TypeFournisseurPrincipales { get; set; } = new List<string>();
        public IEnumerable<string> FamillePrincipales { get; set; } = new List<string>();
        public IEnumerable<string> SousFamillePrincipales { get; set; } = new List<string>();
        public IEnumerable<string> TypeFournisseurSecondaires { get; set; } = new List<string>();
        public IEnumerable<string> FamilleSecondaires { get; set; } = new List<string>();
        public IEnumerable<string> SousFamilleSecondaires { get; set; } = new List<string>();
        public IEnumerable<string> Agences { get; set; } = new List<string>();
        /// <summary>
        /// Default statuses, the same pair that ReinitFilters restores.
        /// </summary>
        public IEnumerable<EStatutEtablissement> Statuts { get; set; } = new List<EStatutEtablissement>
        {
            EStatutEtablissement.Ouvert,
            EStatutEtablissement.EnCours,
        };
    }
}
