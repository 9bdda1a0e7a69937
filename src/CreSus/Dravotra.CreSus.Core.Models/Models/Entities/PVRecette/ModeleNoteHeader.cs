/*
 * Named integer value attached to a ModeleEvaluation. The back link is left out of JSON output,
 * and the parameterless constructor passes a null name and creator.
 */
using System.Text.Json.Serialization;
using Humbaba.Authorization;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

public class ModeleNoteHeader : AbstractEntityAchat
{
  public string? ModeleEvaluationId { get; set; }

  [JsonIgnore]
  [ForeignKey(nameof(ModeleEvaluationId))]
  public ModeleEvaluation? ModeleEvaluation { get; set; }

  public int Value { get; set; }



  public ModeleNoteHeader() : base(null, null)
  {
  }

  public ModeleNoteHeader(string nom, Utilisateur createur)
    : base(nom, createur)
  {
  }
}
