/*
 * View data for an agency, with its BU number and name plus its billing addresses.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api;

public class AgenceViewData
{
    public string    Id   { get; set; }
    public string    Nom { get; set; }
    public string NumBu { get; set; }
    public string NomBu { get; set; }

    public List<AdresseDeFacturationViewData> AdresseDeFacturationViewDatas { get; set; }
}
