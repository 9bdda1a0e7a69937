namespace Dravotra.CreSus.Core.Models.Models.Dto.Fournisseurs
{
    // Ligne de l'export Excel des fournisseurs
    public interface IExportExcelFournisseurFormModel
    {
    }
}
