/*
 * Filter-list entry for a ModelContratCST: Id as Value, Name as DisplayName, plus the attached
 * Document's Name kept in Fichier.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ModelContratCSTFilterListData : FilterListData<string>
{
    public ModelContratCSTFilterListData()
    {
    }

    public ModelContratCSTFilterListData(ModelContratCST model)
    {
        Value = model.Id;
        DisplayName = model.Name;
        Fichier = model.Document.Name;
    }

    public string Fichier { get; set; }
}
