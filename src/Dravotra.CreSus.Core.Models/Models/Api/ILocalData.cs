namespace Dravotra.CreSus.Core.Models.Models.Api
{
    // Données gardées localement par le front
    public interface ILocalData
    {
    }
}
