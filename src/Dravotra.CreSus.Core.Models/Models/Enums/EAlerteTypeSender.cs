/*
 * As flags, Mail is 1 and Notification is 2, so Mail | Notification is 3, meaning both.
 */
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Moyens d'envoi d'une alerte, cumulables
    [Flags]
    public enum EAlerteTypeSender
    {
        [Description("Mail")]
        Mail = 1,
        [Description("Notification")]
        Notification = 2
    }
}
