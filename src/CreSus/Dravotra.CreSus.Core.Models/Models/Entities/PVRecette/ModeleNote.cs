/*
 * A selectable note of a ModeleQuestion, with details and an integer value. The parameterless
 * constructor gives the base a null name and creator.
 */
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

public class ModeleNote : AbstractEntityAchat
{
  public string? ModeleQuestionId { get; set; }

  [JsonIgnore]
  [ForeignKey(nameof(ModeleQuestionId))]
  public ModeleQuestion? ModeleQuestion { get; set; }

  public string? Details { get; set; }
  public int Value { get; set; }


  public ModeleNote() : base(null, null)
  {
  }

  public ModeleNote(string nom, Utilisateur createur)
    : base(nom, createur)
  {
  }
}
