/*
 * Finds a role type by full name in the loaded assemblies and passes it to RoleFactory.
 */
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Humbaba.Authorization;
using Humbaba.Authorization.Services;

namespace Dravotra.CreSus.Core.Models.Extentions;

public static class RoleFactoryExtent
{
    public static Task<Role> MakeRole(this RoleFactory roleFactory, string fullnameType, string? ressource = null)
    {
        // The first assembly that defines the name wins; if none does, null is still passed on.
        var type = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(fullnameType))
                        .FirstOrDefault(t => t != null);
        return roleFactory.MakeRole(type, ressource);
    }





}
