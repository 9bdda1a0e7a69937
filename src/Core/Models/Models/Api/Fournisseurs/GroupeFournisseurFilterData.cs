/*
 * Holds supplier-group search fields for a data grid and turns them into a query specification
 * over establishments. The criteria are built from whatever the fields hold when GetSpecification
 * is called, and results are ordered by Nom. Clearing the fields or asking for an empty copy both
 * bring the filter back to matching every principal establishment.
 */
using Nabu.Data.Querying;
using System;
using System.Linq;
using Dravotra.CreSus.Core.Models.Models.Entities;
using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Enums;

using EntityEtb = Dravotra.CreSus.Core.Models.Models.Entities.Etablissement;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs.Groupes
{
    public class GroupeFournisseurFilterData  : ADataGridFilterData, IFilterData<EntityEtb>
    {

        public string Siren { get; set; }
        public string RaisonSociale { get; set; }

        public string NomGroupe { get; set; }
        public string CodeGroupe { get; set; }

        public IFilterData GetNewFilterEmpty()
        {
            return new GroupeFournisseurFilterData();
        }

        public Expression<Func<EntityEtb, object>> GetOrderByExpression()
        {
            return e => e.Nom;
        }

        public void ReinitFilters()
        {
            // Null rather than empty, so the blank and null checks in GetSpecification treat each
            // field as unset.
            Siren = null;
            RaisonSociale = null;
            NomGroupe = null;
            CodeGroupe = null;
        }

        public Specification<EntityEtb> GetSpecification()
        {
            var specs = new Specification<EntityEtb>();
            // Only principal establishments qualify. A blank Siren or RaisonSociale adds no
            // constraint; otherwise the match is a trimmed, case-insensitive substring test, so
            // Siren " 12 " matches "X123". Open establishments with no group name and no group
            // code are always included, whatever NomGroupe and CodeGroupe hold. Otherwise both
            // group fields must contain the given values, and a null or whitespace-only value
            // trims to "" and matches any group.
            specs.Criteria = e =>
            e.Principal &&
            (string.IsNullOrWhiteSpace(Siren) || e.Siren.ToLower().Trim().Contains(Siren.Trim().ToLower())) &&
            (string.IsNullOrWhiteSpace(RaisonSociale) || e.Nom.ToLower().Trim().Contains(RaisonSociale.Trim().ToLower())) &&
                    (
                    (
                        (string.IsNullOrWhiteSpace(e.NomGroupe) && string.IsNullOrWhiteSpace(e.CodeGroupe)) &&
                        e.Statut == EStatutEtablissement.Ouvert
                    )
                    ||

                    (
                        e.NomGroupe.Trim().ToLower().Contains(NomGroupe == null ? "" : NomGroupe.Trim().ToLower()) &&
                        e.CodeGroupe.Trim().ToLower().Contains(CodeGroupe == null ? "" : CodeGroupe.Trim().ToLower())
                    )
                        );


            return specs;
        }
    }
}
