/*
 * Carries the criteria a user types on workflow lists: the same six activity id lists as
 * IActiviteFilterData, supplier identity fields, requester, agences and workflow statuses.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Api.Workflow;

// Filtres saisis par l'utilisateur sur les listes de workflows
public class WorkflowUserFilterData
{
    /// <summary>
    /// Every collection starts as an empty list, so a new instance holds no null collections; the
    /// single-value criteria below are nullable instead.
    /// </summary>
    public IEnumerable<string> TypeFournisseurPrincipales { get; set; } = new List<string>();
    public IEnumerable<string> FamillePrincipales { get; set; } = new List<string>();
    public IEnumerable<string> SousFamillePrincipales { get; set; } = new List<string>();
    public IEnumerable<string> TypeFournisseurSecondaires { get; set; } = new List<string>();
    public IEnumerable<string> FamilleSecondaires { get; set; } = new List<string>();
    public IEnumerable<string> SousFamilleSecondaires { get; set; } = new List<string>();
    public string? RaisonSocialeSiret { get; set; }
    public int? Numero { get; set; }
    public string? RaisonSociale { get; set; }
    public string? Siren { get; set; }
    public string? DemandeurId { get; set; }
    public string? NumOperis { get; set; }
    public IEnumerable<string> Agences { get; set; } = new List<string>();
    public IEnumerable<EStatutWorkflow> Statuts { get; set; } = new List<EStatutWorkflow>();
}
