/*
 * Portal roles; NoAccess is 0, the default for an unset value.
 */
namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Rôles du portail
    public enum ERolePortail
    {
        NoAccess,
        Lecteur,
        StandardUser,
        Admin,
        Superviseur,
        Evrivo
    }
}
