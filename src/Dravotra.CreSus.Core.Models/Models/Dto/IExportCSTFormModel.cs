namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    // Ligne de l'export des contrats de sous-traitance
    public interface IExportCSTFormModel
    {
    }
}
