/*
 * Orders CreSus role objects by a fixed rank chosen from their concrete type, from no access up to
 * agency administrator, with unknown types last.
 */
using Dravotra.Utilisateurs.Models.Roles.CreSus;

namespace Dravotra.CreSus.Core.Models.Helpers;

public class RoleComparer : IComparer<AbstractCreSusRole>
{
    public static RoleComparer Instance { get; } = new RoleComparer();
    public RoleComparer() { }

    public int Compare(AbstractCreSusRole? x, AbstractCreSusRole? y)
    {
        // The same reference or two nulls compare equal, and a null sorts before any role.
        if (ReferenceEquals(x, y)) return 0;
        if (y is null) return 1;
        if (x is null) return -1;

        var priorityX = GetWorkflowPriority(x);
        var priorityY = GetWorkflowPriority(y);

        // Ranks stay within 0 to 9, so manager (3) against reader (1) gives 2, placing manager
        // after.
        return priorityX - priorityY;
    }

    private static int GetWorkflowPriority(AbstractCreSusRole role)
    {
        return role switch
        {
            RPasAccesCreSus => 0,
            RLecteurCreSus => 1,
            RDemandeurCreSus => 2,
            RManagerCreSus => 3,
            RApprovisionneurCreSus => 4,
            RAcheteurLocalCreSus => 5,
            RAcheteurPlaqueCreSus => 6,
            RAdministrateurCreSusCreSus => 7,
            RAdministrateurAgenceCreSus => 8,
            _ => 9
        };
    }
}
