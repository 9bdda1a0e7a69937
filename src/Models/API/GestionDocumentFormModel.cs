/*
 * Form model for document management: an optional id plus two dictionaries that group
 * type-document filter entries under string keys.
 */
using Dravotra.CreSus.Core.Models.Models.Api.FilterListData;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public class GestionDocumentFormModel
    {
        public string? Id { get; set; }
        public Dictionary<string, List<TypeDocumentFilterListData>> DicoTypeFournisseurs { get; set; }
        public Dictionary<string, List<TypeDocumentFilterListData>> DicoFamille { get; set; }
    }
}
