/*
 * Describes a data-grid query over ArchivageDocument rows. GetSpecification combines eager loading
 * of the document type and the creator with a filter that keeps only rows whose EtablissementId
 * equals IdFounisseur. GetOrderByExpression supplies the sort key.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Com.Specidev.Lib.LinQUtils;

namespace Dravotra.CreSus.Core.Models.Models.Api.ArchivageDocuments
{
    public class ArchivageDocumentFilterData : ADataGridFilterData, IFilterData<ArchivageDocument>
    {
        public string IdFounisseur { get; set; }
        public IFilterData GetNewFilterEmpty()
        {
            return new ArchivageDocumentFilterData();
        }

        public Expression<Func<ArchivageDocument, object>> GetOrderByExpression()
        {
            // Ordering is by Id when OrderedBy is null, and also for every OrderField value
            // through the discard arm.
            if (OrderedBy == null)
            {
                return e => e.Id;
            }
            return OrderField switch
            {
                _ => e => e.Id,
            };
        }

        public Specification<ArchivageDocument> GetSpecification()
        {
            var specs = new Specification<ArchivageDocument>();
            specs.Include(e => e.Document.TypeDocument);
            specs.Include(e => e.Createur);

            // GetFiltersCriteria joins its list of conditions with AND through
            // LinQUtils.CombineWithAnd.
            specs.Criteria = GetFiltersCriteria();
            return specs;
        }

        public void ReinitFilters()
        {
             // Calling this always throws NotSupportedException.
             throw new NotSupportedException("Pas utilisé dans ce cas");
        }

        private Expression<Func<ArchivageDocument, bool>> GetFiltersCriteria()
        {
            var criterias = new List<Expression<Func<ArchivageDocument, bool>>>();
            criterias.Add(e => e.EtablissementId == IdFounisseur);
            if (!criterias.Any())
            {
                return e => true;
            }
            return LinQUtils.CombineWithAnd(criterias.ToArray());
        }
    }
}
