// Stand-in de la bibliothèque Hydra (Hydra.Enum.Extents) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : description et attributs d'une valeur d'énumération.
// (Dans ce namespace, « Enum » désigne Hydra.Enum : on écrit donc System.Enum.)

using System.ComponentModel;
using System.Reflection;

namespace Hydra.Enum.Extents
{
    public static class EnumExtents
    {
        /// <summary>
        /// Texte de l'attribut [Description] porté par la valeur ; à défaut, le nom de la valeur
        /// (ou sa représentation texte si elle ne correspond à aucun membre déclaré).
        /// </summary>
        public static string GetDescription(this System.Enum value)
        {
            return value.GetAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>Attribut <typeparamref name="TAttribute"/> porté par le membre de la valeur, ou null.</summary>
        public static TAttribute? GetAttribute<TAttribute>(this System.Enum value) where TAttribute : Attribute
        {
            FieldInfo? field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            return field?.GetCustomAttribute<TAttribute>(inherit: false);
        }
    }
}
