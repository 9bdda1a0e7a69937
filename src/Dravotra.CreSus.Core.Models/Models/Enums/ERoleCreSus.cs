/*
 * Orders the purchasing roles; each EnumPriority from 0 to 7 equals the member's implicit value,
 * so PasAcces is 0 and AdministrateurAgence is 7.
 */
using Dravotra.CreSus.Core.Models.Attributes;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Rôles achat, du moins large au plus large
    public enum ERoleCreSus
    {
        [EnumPriority(0)]
        PasAcces,
        [EnumPriority(1)]
        Demandeur,
        [EnumPriority(2)]
        Manager,
        [EnumPriority(3)]
        Approvisionneur,
        [EnumPriority(4)]
        AcheteurLocal,
        [EnumPriority(5)]
        AcheteurPlaque,
        [EnumPriority(6)]
        AdministrateurCreSus,
        [EnumPriority(7)]
        AdministrateurAgence
    }
}
