namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Nature de la prestation d'un contrat de sous-traitance
public class NaturePrestation : AbstractEntityAchat
{
    public NaturePrestation() : base(null, null) { }
}
