using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Type de réception d'un PV de recette (la réception partielle porte deux noms)
    public enum ETypePVRecette
    {
        [Description("Totale")]
        TOTALE_UNIQUE,
        [Description("Totale multiple")]
        TOTALE_MULTIPLE,
        [Description("Partielle")]
        PARTIELLE_UNITAIRE,
        [Description("Partielle")]
        PARTIEL = PARTIELLE_UNITAIRE
    }
}
