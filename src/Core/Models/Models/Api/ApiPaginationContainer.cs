/*
 * Pairs a sequence of items of any element type with an integer count.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public class ApiPaginationContainer<T>
    {
        public int Count { get; set; }
        public IEnumerable<T> Data { get; set; } 
    }
}
