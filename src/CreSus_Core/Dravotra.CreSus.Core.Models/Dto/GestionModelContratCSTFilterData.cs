/*
 * Builds a Specification over ModelContratCST that loads each model's Document. It sorts by name,
 * document name or Id, and can filter by a case-insensitive substring of Name.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Api;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Humbaba.Authorization;
using Hydra.LinQ;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Dto;

    public class GestionModelContratCSTFilterData : ADataGridFilterData, IFilterData<ModelContratCST>
    {
        public string Nom { get; set; }



        public Expression<Func<ModelContratCST, object>> GetOrderByExpression()
        {
            // With no chosen sort, or an unknown OrderField, rows sort by Id.
            if (OrderedBy == null)
            {
                return (e) => e.Id;
            }

            return OrderField switch
            {
                "Name" => (m) => m.Name,
                "DocName" => (m) => m.Document.Name,
                _ => (e) => e.Id
            };
        }

        public Specification<ModelContratCST> GetSpecification()
        {
            Specification<ModelContratCST> spec = new();
            spec.Include<DocumentAchat>((m)=>m.Document);
            spec.OrderBy(GetOrderByExpression(), IsOrderByDescending);

            spec.Criteria = GenerateCriteria();

            return spec;
        }

        private Expression<Func<ModelContratCST, bool>> GenerateCriteria()
        {
            List<Expression<Func<ModelContratCST, bool>>> criteria = new();





            if (!string.IsNullOrEmpty(Nom))
            {
                criteria.Add(GetNomCriteria());
            }


            // With no filter set, a constant true clause is returned, so the specification matches
            // every model instead of combining an empty list.
            if (!criteria.Any())
            {
                return (m) => true;
            }

            return criteria.ToArray().CombineWithAnd();

        }

        private Expression<Func<ModelContratCST, bool>> GetNomCriteria()
        {
            // Nom is read from this instance inside the expression, so the value used is the one
            // it holds when the query runs. Both sides are lowercased.
            return (m) => m.Name.ToLower().Contains(Nom.ToLower());
        }

        public void ReinitFilters()
        {
            Nom = null;

        }

        public IFilterData GetNewFilterEmpty()
        {
            // This filter has no empty-filter variant, and calling this always throws.
            throw new NotSupportedException("Pas utilisé dans ce cas");
        }
    }
