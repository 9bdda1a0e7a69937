/*
 * Records the time an Alerte was last launched for a given target identifier.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities.Alertes;

public class LogAlerteFille : Entity
{
    public string? TargetId { get; set; }

    public string? AlerteFilleId { get; set; }
    [ForeignKey(nameof(AlerteFilleId))]
    public Alerte? AlerteFille { get; set; }

    public DateTime LastLaunch { get; set; }
}
