/*
 * Question of a ModeleEvaluation, positioned by Index and grouped by Category, with its ModeleNote
 * answers in Notes.
 */
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

public class ModeleQuestion : AbstractEntityAchat
{
  public int Index { get; set; }
  public string? Category { get; set; }
  public string? Details { get; set; }
  /// <summary>
  /// Notes starts as null despite its non-nullable type, so it must be loaded or assigned before it
  /// is read.
  /// </summary>
  public List<ModeleNote> Notes { get; set; } = null!;

  public string? ModeleEvaluationId { get; set; }

  [JsonIgnore]
  [ForeignKey(nameof(ModeleEvaluationId))]
  public ModeleEvaluation? ModeleEvaluation { get; set; }

  public ModeleQuestion() : base(null, null)
  {
  }

  public ModeleQuestion(string nom, Utilisateur createur)
    : base(nom, createur)
  {
  }
}
