/*
 * Paging and sorting input for a data grid. Skip multiplies the zero-based CurrentPage by
 * PageSize.
 */
using System;
using System.Linq;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public abstract class ADataGridFilterData
    {
        public int CurrentPage { get; set; } = 0;
        public int Skip { get { return CurrentPage * PageSize; } }
        public string? OrderedBy { get; set; }
        public string? OrderField => OrderedBy?.Split(" ")[0].Replace("@", "");
        public bool IsOrderByDescending => OrderedBy?.Contains("desc") ?? false;
        public int PageSize { get; set; } = 25;
    }
}
