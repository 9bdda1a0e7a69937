/*
 * Reads and writes a filter property of an IFilterData by name through reflection. It uses the
 * runtime type, so properties declared on the concrete class are reachable.
 */
using System.Collections.Generic;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public static class FilterDataExtention
    {
        public static void SetFilter(this IFilterData filterData, string propertyName, IEnumerable<string> value)
        {
            filterData.GetType().GetProperty(propertyName).SetValue(filterData, value);
        }

        public static object GetFilter(this IFilterData filterData, string propertyName)
        {
            return filterData.GetType().GetProperty(propertyName).GetValue(filterData);
        }
    }
}
