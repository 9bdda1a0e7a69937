/*
 * Turns filter settings into a query Specification over Etablissement rows. GetSpecification
 * eager-loads the supplier category chain and the client/model-contract links, applies ordering
 * from GetOrderByExpression, and sets the criteria built by GenerateCriteria, while
 * GetSpecificationWithoutInclude keeps only the criteria. GenerateCriteria always requires
 * Principal and then ANDs one clause for each active filter, where each list filter ORs its own
 * values. A null or empty list, an empty search text and a false OnlyWithoutContrats add no
 * clause.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Api;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Humbaba.Authorization;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Dto.GestionContratsFournisseur
{
    public class GestionContratFournisseurFilterData : ADataGridFilterData, IFilterData<Etablissement>
    {
        public string RechercheMultiCritere { get; set; }
        public IEnumerable<string> TypeFournisseurPrincipales { get; set; } = new List<string>();
        public IEnumerable<string> FamillePrincipales { get; set; } = new List<string>();
        public IEnumerable<string> SousFamillePrincipales { get; set; } = new List<string>();
        public IEnumerable<string> Agences { get; set; } = new List<string>();
        /// <summary>
        /// Defaults to open establishments only. ReinitFilters sets Ouvert plus EnCours, and
        /// GetNewFilterEmpty empties the list, which drops the status clause.
        /// </summary>
        public IEnumerable<EStatutEtablissement> Statuts { get; set; } = new List<EStatutEtablissement>() { EStatutEtablissement.Ouvert };
        public IEnumerable<string> Clients { get; set; } = new List<string>();
        public IEnumerable<string> Contrats { get; set; } = new List<string>();
        /// <summary>
        /// When true, keeps only establishments that have no client/model-contract link at all.
        /// </summary>
        public bool OnlyWithoutContrats { get; set; } = false;



        public Expression<Func<Etablissement, object>> GetOrderByExpression()
        {
            // With no sort chosen, rows sort by Id, and so does any unrecognised OrderField value
            // below.
            if (OrderedBy == null)
            {
                return (e) => e.Id;
            }

            // The Type, Famille and SousFamille sort keys walk the SousFamille navigation chain.
            return OrderField switch
            {
                "RaisonSociale" => (m) => m.Nom,
                "Siren" => (m) => m.Siren,
                "Type" => (m) => m.SousFamille.Famille.TypeFournisseur.Nom,
                "Famille" => (m) => m.SousFamille.Famille.Nom,
                "SousFamille" => (m) => m.SousFamille.Nom,
                _ => (e) => e.Id
            };
        }

        public Specification<Etablissement> GetSpecification()
        {
            Specification<Etablissement> spec = new();
            spec.Include((m) => m.SousFamille.Famille.TypeFournisseur);
            // Both ThenInclude calls start from the same collection, so each link's Client and
            // ModelContrat are both loaded, as ContratFournisseurViewModel reads them.
            spec.Include(m => m.FournisseurClientModelContratLinks)
                .ThenInclude(f => f.Client);
            spec.Include(m => m.FournisseurClientModelContratLinks)
                .ThenInclude(f => f.ModelContrat);
            spec.OrderBy(GetOrderByExpression(), IsOrderByDescending);

            spec.Criteria = GenerateCriteria();

            return spec;
        }

        /// <summary>
        /// Same filtering as GetSpecification, but without eager loads or ordering.
        /// </summary>
        public Specification<Etablissement> GetSpecificationWithoutInclude()
        {

            return new Specification<Etablissement>()
            {
                Criteria = GenerateCriteria()
            };
        }

        private Expression<Func<Etablissement, bool>> GenerateCriteria()
        {
            // The Principal clause is always present, so the list is never empty when combined and
            // non-principal establishments are always excluded.
            List<Expression<Func<Etablissement, bool>>> criteria = new()
            {
                e => e.Principal,
            };

            var rechercheCritereExpression = GetRechercheMultiCritereCriteria();
            if (rechercheCritereExpression != null)
            {
                criteria.Add(rechercheCritereExpression);
            }

            var typeFournisseurPrincipaleCriteria = GetPrincipaleTypeFournisseurSelectedExpression();
            if (typeFournisseurPrincipaleCriteria != null)
            {
                criteria.Add(typeFournisseurPrincipaleCriteria);
            }

            var famillePrincipaleCriteria = GetPrincipaleFamillesSelectedExpression();
            if (famillePrincipaleCriteria != null)
            {
                criteria.Add(famillePrincipaleCriteria);
            }

            var sousFamillePrincipaleCriteria = GetPrincipaleSousFamillesSelectedExpression();
            if (sousFamillePrincipaleCriteria != null)
            {
                criteria.Add(sousFamillePrincipaleCriteria);
            }

            var agencesCriteria = GetAgenceSelectedExpression();
            if (agencesCriteria != null)
            {
                criteria.Add(agencesCriteria);
            }

            var statutCriteria = GetStatutExpression();
            if (statutCriteria != null)
            {
                criteria.Add(statutCriteria);
            }

            var clientContratCriteria = GetClientContratExpression();
            if (clientContratCriteria != null)
            {
                criteria.Add(clientContratCriteria);
            }

            var noContratCriteria = GetNoContratExpression();
            if (noContratCriteria != null)
            {
                criteria.Add(noContratCriteria);
            }

            // Every clause must hold. For example, the search "abc" with Statuts [Ouvert] gives
            // Principal && search && Statut == Ouvert.
            return criteria.ToArray().CombineWithAnd();

        }

        private Expression<Func<Etablissement, bool>> GetRechercheMultiCritereCriteria()
        {
            if (string.IsNullOrEmpty(RechercheMultiCritere))
            {
                return null;
            }

            // Lowercased once here. Each field is lowercased inside the expression too, which
            // makes this a case-insensitive substring match.
            var search = RechercheMultiCritere.ToLower();
            // Matches the name, SIREN, the three category names, or any linked client name or
            // model contract name; the Count > 0 test is true when at least one link matches.
            return (e) => e.Nom.ToLower().Contains(search)
                       || e.Siren.ToLower().Contains(search)
                       || e.SousFamille.Famille.TypeFournisseur.Nom.ToLower().Contains(search)
                       || e.SousFamille.Famille.Nom.ToLower().Contains(search)
                       || e.SousFamille.Nom.ToLower().Contains(search)
                       || e.FournisseurClientModelContratLinks.Count(f => f.Client.Nom.ToLower().Contains(search) || f.ModelContrat.Name.ToLower().Contains(search)) > 0;
        }

        private Expression<Func<Etablissement, bool>> GetPrincipaleSousFamillesSelectedExpression()
        {
            // A null or empty selection adds no clause rather than matching nothing.
            if (SousFamillePrincipales == null || !SousFamillePrincipales.Any())
            {
                return null;
            }
            List<Expression<Func<Etablissement, bool>>> criteria = new();

            foreach (var sousFamille in SousFamillePrincipales)
            {
                // Each iteration of foreach has its own variable, so each lambda captures its own
                // id. For example, ["A","B"] gives SousFamilleId == "A" || SousFamilleId == "B".
                criteria.Add((e) => e.SousFamilleId == sousFamille);
            }

            return criteria.ToArray().CombineWithOr();
        }

        private Expression<Func<Etablissement, bool>> GetPrincipaleFamillesSelectedExpression()
        {
            if (FamillePrincipales == null || !FamillePrincipales.Any())
            {
                return null;
            }
            List<Expression<Func<Etablissement, bool>>> criteria = new();

            foreach (var famille in FamillePrincipales)
            {
                // Checks that SousFamille is present before reading its FamilleId.
                criteria.Add((e) => e.SousFamille != null 
                                    && e.SousFamille.FamilleId == famille
                  );
            }

            return criteria.ToArray().CombineWithOr();
        }

        private Expression<Func<Etablissement, bool>> GetPrincipaleTypeFournisseurSelectedExpression()
        {
            if (TypeFournisseurPrincipales == null || !TypeFournisseurPrincipales.Any())
            {
                return null;
            }
            List<Expression<Func<Etablissement, bool>>> criteria = new();

            foreach (var fournisseur in TypeFournisseurPrincipales)
            {
                // Compares against the type id held on the Famille, reached through SousFamille.
                criteria.Add((e) => e.SousFamille.Famille.IdTypeFournisseur == fournisseur);
            }

            return criteria.ToArray().CombineWithOr();
        }

        private Expression<Func<Etablissement, bool>> GetAgenceSelectedExpression()
        {
            if (Agences == null || !Agences.Any())
            {
                return null;
            }
            List<Expression<Func<Etablissement, bool>>> criteria = new();

            foreach (var agence in Agences)
            {
                // Exact string equality on Agence, ORed across the selected agencies.
                criteria.Add((e) => e.Agence == agence);
            }

            return criteria.ToArray().CombineWithOr();
        }

        private Expression<Func<Etablissement, bool>> GetStatutExpression()
        {
            if (Statuts == null || !Statuts.Any())
            {
                return null;
            }

            List<Expression<Func<Etablissement, bool>>> criteria = new();


            foreach (var statut in Statuts)
            {
                // One equality per selected status, ORed, so a row passes if its status is any of
                // them.
                criteria.Add((e) => e.Statut == statut);
            }

            return criteria.ToArray().CombineWithOr();
        }

        private Expression<Func<Etablissement, bool>> GetNoContratExpression()
        {
            if (!OnlyWithoutContrats)
            {
                return null;
            }

            return (e) => !e.FournisseurClientModelContratLinks.Any();
        }

        /// <summary>
        /// Unlike the other filters, client and contract selections combine with AND, so each
        /// selected id must be matched by some link.
        /// </summary>
        private Expression<Func<Etablissement, bool>> GetClientContratExpression()
        {
            if ((Clients == null || !Clients.Any())
            &&  (Contrats == null || !Contrats.Any()))
            {
                return null;
            }

            if (Clients != null && Clients.Any() && (Contrats == null || !Contrats.Any()))
            {
                // Clients only. For example, clients C1 and C2 require links to both C1 and C2.
                List<Expression<Func<Etablissement, bool>>> criteria = new();

                foreach (var clientId in Clients)
                {
                    criteria.Add((e) => e.FournisseurClientModelContratLinks.Any(f => f.IdClient == clientId));
                }

                return criteria.ToArray().CombineWithAnd();
            }
            else if ((Clients == null || !Clients.Any()) && Contrats.Any())
            {
                // Contracts only. The opening check ensures Contrats is non-empty and non-null
                // here, and every selected contract must appear on some link.
                List<Expression<Func<Etablissement, bool>>> criteria = new();

                foreach (var contratId in Contrats)
                {
                    criteria.Add((e) => e.FournisseurClientModelContratLinks.Any(f => f.IdModelContrat == contratId));
                }

                return criteria.ToArray().CombineWithAnd();
            }
            else
            {
                // Both are set, so each client/contract pair must exist as one link. For example,
                // 2 clients and 3 contracts give 6 ANDed clauses.
                List<Expression<Func<Etablissement, bool>>> criteria = new();
                foreach (var clientId in Clients)
                {
                    foreach (var contratId in Contrats)
                    {
                        criteria.Add((e) => e.FournisseurClientModelContratLinks.Any(f => f.IdModelContrat == contratId && f.IdClient == clientId));
                    }
                }

                return criteria.ToArray().CombineWithAnd();
            }
        }

        /// <summary>
        /// Clears every filter, except that Statuts becomes Ouvert plus EnCours instead of the
        /// property default of Ouvert only.
        /// </summary>
        public void ReinitFilters()
        {
            RechercheMultiCritere = null;
            TypeFournisseurPrincipales = new List<string>();
            FamillePrincipales = new List<string>();
            SousFamillePrincipales = new List<string>();
            Statuts = new List<EStatutEtablissement>() { EStatutEtablissement.Ouvert, EStatutEtablissement.EnCours };
            Agences = new List<string>();
            Clients = new List<string>();
            Contrats = new List<string>();
            OnlyWithoutContrats = false;
        }

        public IFilterData GetNewFilterEmpty()
        {
            // An empty status list makes GetStatutExpression return null, and the other lists keep
            // their empty defaults, so only the Principal clause applies.
            return new GestionContratFournisseurFilterData()
            {
                Statuts = new List<EStatutEtablissement>(),
            };
        }
    }
}
