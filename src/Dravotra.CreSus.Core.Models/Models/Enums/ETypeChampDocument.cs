namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Type de la valeur d'un champ complémentaire de document
    public enum ETypeChampDocument
    {
        STRING,
        DATETIME,
        DOUBLE
    }
}
