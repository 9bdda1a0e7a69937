using System.Collections.Generic;
using System.Linq;
using Dravotra.CreSus.Core.Models.Attributes;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Helpers;

/// <summary>
///     Les droits sont à croisés avec les rôles
///     Note : au départs nous avions pensé à un système de rôle et de droits mais le portail utilisateur ne peut donner que des rôles
///     Note 2 : nous allons utilisé des droits pour que ce soit beaucoup plus facil de faire les controle ensuite sur les boutons, la navbar, les href etc, sans passer par les rôles
/// </summary>
public static class DroitsHelper
{
    /// <summary>
    /// Every role passed to GetDroits needs an entry, even an empty one, because the indexer throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    private static Dictionary<ERoleCreSus, List<EDroitCreSus>> DictionaryRights { get; } = new()
    {
        { ERoleCreSus.PasAcces, new List<EDroitCreSus>() },
        { ERoleCreSus.Demandeur, new List<EDroitCreSus>() },
        { ERoleCreSus.Manager, new List<EDroitCreSus>() },

        {
            ERoleCreSus.Approvisionneur, new List<EDroitCreSus>
            {
                EDroitCreSus.TableauDeBord_IgnoreLimits,
            }
        },
        {
            ERoleCreSus.AcheteurLocal, new List<EDroitCreSus>
            {
                EDroitCreSus.TableauDeBord_IgnoreLimits,
            }
        },
        {
            ERoleCreSus.AcheteurPlaque, new List<EDroitCreSus>
            {
                EDroitCreSus.TableauDeBord_IgnoreLimits,
            }
        },
        {
            ERoleCreSus.AdministrateurCreSus, new List<EDroitCreSus>
            {
                EDroitCreSus.TableauDeBord_IgnoreLimits,
            }
        },
        {
            ERoleCreSus.AdministrateurAgence, new List<EDroitCreSus>
            {
                EDroitCreSus.TableauDeBord_IgnoreLimits,
            }
        },
    };

    /// <summary>
    /// Keep this after DictionaryRights: static initializers run in textual order, and reading the
    /// dictionary before its own initializer would find null.
    /// </summary>
    public static IEnumerable<ERoleCreSus> OrderedRoles
        = DictionaryRights.Keys.OrderedByEnumPriority();

    /// <summary>
    /// Same rule as above: each portal role needs an entry, and none grants any right yet.
    /// </summary>
    private static Dictionary<ERolePortail, List<EDroitCreSus>> DictionaryRightsPortail { get; } = new()
    {
        { ERolePortail.NoAccess, new List<EDroitCreSus>() },
        { ERolePortail.Lecteur, new List<EDroitCreSus>() },
        { ERolePortail.StandardUser, new List<EDroitCreSus>() },
        { ERolePortail.Admin, new List<EDroitCreSus>() },
        { ERolePortail.Superviseur, new List<EDroitCreSus>() },
        { ERolePortail.Evrivo, new List<EDroitCreSus>() },
    };

    public static List<EDroitCreSus> GetDroits(ERoleCreSus role)
    {
        // ToList returns a new list, so callers cannot change the shared mapping.
        return DictionaryRights[role].ToList();
    }

    public static List<EDroitCreSus> GetDroitsPortail(ERolePortail role)
    {
        return DictionaryRightsPortail[role].ToList();
    }

    /// <summary>
    ///     Retourne le numéro de role dravotra le plus petit qui détient le droit
    /// </summary>
    /// <param name="droit"></param>
    /// <returns></returns>
    public static ERoleCreSus GetMinRoleRequis(EDroitCreSus droit)
    {
        // If no role holds the right, FirstOrDefault yields a default pair, so this returns the
        // zero value of ERoleCreSus instead of throwing.
        return DictionaryRights.OrderBy(e => e.Key, EnumPriorityComparer<ERoleCreSus>.Instance).FirstOrDefault(d => d.Value.Contains(droit)).Key;
    }

    /// <summary>
    ///     Retourne les role dravotra qui détienne le droit
    /// </summary>
    /// <param name="droit"></param>
    /// <returns></returns>
    public static IEnumerable<ERoleCreSus> GetRolesRequis(EDroitCreSus droit)
    {
        // Empty when no role holds the right.
        List<ERoleCreSus> result = DictionaryRights
                                   .Where(d => d.Value.Contains(droit))
                                   .Select(p => p.Key)
                                   .Distinct()
                                   .OrderedByEnumPriority()
                                   .ToList();
        return result;
    }
}
