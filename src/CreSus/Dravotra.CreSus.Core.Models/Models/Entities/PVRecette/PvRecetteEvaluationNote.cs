/*
 * Records the ModeleNote chosen for a PvRecette's evaluation, linking both by foreign key. Its
 * only constructor passes a null name and creator to the base.
 */
using Microsoft.EntityFrameworkCore;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

public class PvRecetteEvaluationNote : AbstractEntityAchat
{
  public string? ModeleNoteId { get; set; }

  [ForeignKey(nameof(ModeleNoteId))]
  public ModeleNote? ModeleNote { get; set; }

  public string? PvRecetteId { get; set; }

  [ForeignKey(nameof(PvRecetteId))]
  public PvRecette? PvRecette { get; set; }


  public PvRecetteEvaluationNote() : base(null, null)
  {
  }
}
