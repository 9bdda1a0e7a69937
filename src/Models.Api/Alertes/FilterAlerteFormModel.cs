/*
 * Form values for an alert filter. The type, family and sub-family are each stored as a display
 * name plus an optional id, alongside an agency.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

public class FilterAlerteFormModel
{
    public string Id { get; set; }
    public string Type { get; set; }
    public string? IdType { get; set; }
    public string? Famille { get; set; }
    public string? IdFamille { get; set; }
    public string? SousFamille { get; set; }
    public string? IdSousFamille { get; set; }

    public string Agence { get; set; }
    }
