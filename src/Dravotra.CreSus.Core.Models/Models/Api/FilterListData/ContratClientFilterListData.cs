/*
 * Builds a filter-list entry from a ModelContratCST, using its Id as Value and its Name as
 * DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ContratClientFilterListData : FilterListData<string>
{
    public ContratClientFilterListData()
    {
    }

    public ContratClientFilterListData(ModelContratCST contratClient)
    {
        Value = contratClient.Id;
        DisplayName = contratClient.Name;
    }

    /// <summary>
    /// Groups IdClient and IdFournisseur into one object; the parameterless constructor leaves both
    /// null.
    /// </summary>
    public class Filtre
    {
        public Filtre()
        {
        }
        public Filtre(string idClient, string idFournisseur)
        {
            IdClient = idClient;
            IdFournisseur = idFournisseur;
        }

        public string IdClient { get; set; }
        public string IdFournisseur { get; set; }
    }
}
