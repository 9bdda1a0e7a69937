using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Statut d'un workflow et de ses étapes
    public enum EStatutWorkflow
    {
        [Description("A valider")]
        AValider,
        [Description("Validée")]
        Validee,
        [Description("Refusée")]
        Refusee
    }
}
