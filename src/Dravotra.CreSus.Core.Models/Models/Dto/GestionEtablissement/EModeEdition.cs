namespace Dravotra.CreSus.Core.Models.Models.Dto.GestionEtablissement
{
    // Mode d'édition d'un formulaire : création ou modification
    public enum EModeEdition
    {
        Creation,
        Modification
    }
}
