namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Droits achat accordés par rôle (voir DroitsHelper)
    public enum EDroitCreSus
    {
        TableauDeBord_IgnoreLimits
    }
}
