/*
 * Filter-list entry for a TypeDocument: Id as Value and Nom as DisplayName, or an empty string
 * when Nom is null.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TypeDocumentFilterListData : FilterListData<string>
{
    public TypeDocumentFilterListData()
    {
    }

    public TypeDocumentFilterListData(TypeDocument type)
    {
        Value = type.Id;
        DisplayName = type.Nom ?? "";
    }
}
