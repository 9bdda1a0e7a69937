/*
 * Reads a role type's identity name or display name by building a fresh instance through its
 * parameterless constructor.
 */
using Dravotra.Utilisateurs.Models.Roles;

namespace Dravotra.CreSus.Core.Models.Helpers;

/// <summary>
///     Classe d'aide pour les rôles.
/// </summary>
public static class RoleHelper
{
    public static string GetIdentifiantName<T>() where T : AbstractDravotraRole, new()
    {
        // Nothing is cached, so each call runs the constructor again.
        return new T().IdentityName;
    }

    public static string GetDisplayName<T>() where T : AbstractDravotraRole, new()
    {
        return new T().DisplayName;
    }
}
