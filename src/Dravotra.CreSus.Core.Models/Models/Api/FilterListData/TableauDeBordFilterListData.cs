/*
 * Defines a filter-list entry carrying Code and ServiceId, plus a mapper whose expression projects
 * each TdbServiceAgenceEntity row into one entry, with IdTdb as Value and NameTdb as DisplayName.
 * As an expression, it can be translated by a query provider.
 */
using Dravotra.Synchronisation.Abstractions.Models.Entities;
using Nabu.Data.Querying;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TableauDeBordFilterListData : FilterListData<string>
{
    public string Code { get; set; }
    public string ServiceId { get; set; }
}

public class TableauDeBordFilterMapper : ISelectMapper<TdbServiceAgenceEntity, TableauDeBordFilterListData>
{
    public Expression<Func<TdbServiceAgenceEntity, TableauDeBordFilterListData>> Mapper => tsa => new()
    {
        Value = tsa.IdTdb,
        DisplayName = tsa.NameTdb,
        Code = tsa.CodeTdb,
        ServiceId = tsa.IdService
    };
}
