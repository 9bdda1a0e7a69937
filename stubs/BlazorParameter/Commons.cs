// Stand-in de la bibliothèque BlazorParameter (BlazorParameter.Commons) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : attributs de paramétrage des listes,
// énumérations de type / d'affichage, et base AbstractParametrable des entités paramétrables.

using System.Linq.Expressions;
using BlazorParameter.Commons.Enums;
using Nabu.Data.Models;

namespace BlazorParameter.Commons.Enums
{
    /// <summary>Type de la valeur éditée (valeurs employées par la bibliothèque cliente).</summary>
    public enum EParameterType
    {
        Text,
        String,
        Boolean,
        Select,
        File,
    }

    /// <summary>Manière d'afficher le champ (valeurs employées par la bibliothèque cliente).</summary>
    public enum EParameterDisplayType
    {
        Table,
        TextBox,
        TitleWhiteNoBorder,
        Select,
        Invisible,
    }
}

namespace BlazorParameter.Commons.Attributes
{
    /// <summary>La liste paramétrable autorise l'ajout d'éléments.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ParameterAddAttribute : Attribute { }

    /// <summary>La liste paramétrable autorise la suppression d'éléments.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ParameterDeleteAttribute : Attribute { }

    /// <summary>Le champ doit être renseigné.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ParameterRequiredAttribute : Attribute { }

    /// <summary>Déclare une liste enfant : type enfant et propriété clé étrangère (chez l'enfant) vers ce parent.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ParameterHierarchyAttribute(Type childType, string foreignKeyProperty) : Attribute
    {
        public Type ChildType { get; } = childType;
        public string ForeignKeyProperty { get; } = foreignKeyProperty;
    }

    /// <summary>Extension(s) de fichier acceptée(s) pour un champ de type fichier (ex. « .xlsx »).</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ParameterDocTypeAttribute(string extension) : Attribute
    {
        public string Extension { get; } = extension;
    }

    /// <summary>Colonne de liste paramétrable (type seulement référencé par un alias de la bibliothèque cliente).</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ColumnAttribute : Attribute { }

    /// <summary>
    /// Rend une propriété éditable dans la liste paramétrable. Pour Select / File, la référence est décrite par
    /// la propriété affichée de l'objet lié et la propriété de navigation qui le porte.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class ParameterEditAttribute : Attribute
    {
        public ParameterEditAttribute(EParameterType type, string displayName)
        {
            Type = type;
            DisplayName = displayName;
        }

        public ParameterEditAttribute(EParameterType type, string displayName, EParameterDisplayType displayType)
            : this(type, displayName) => DisplayType = displayType;

        public ParameterEditAttribute(EParameterType type, string displayName, string displayProperty, string navigationProperty)
            : this(type, displayName)
        {
            DisplayProperty = displayProperty;
            NavigationProperty = navigationProperty;
        }

        public ParameterEditAttribute(EParameterType type, string displayName, string displayProperty, string navigationProperty,
            EParameterDisplayType displayType)
            : this(type, displayName, displayProperty, navigationProperty) => DisplayType = displayType;

        public ParameterEditAttribute(EParameterDisplayType displayType) => DisplayType = displayType;

        /// <summary>Type de valeur ; null si seul l'affichage est précisé.</summary>
        public EParameterType? Type { get; }

        /// <summary>Libellé du champ.</summary>
        public string? DisplayName { get; set; }

        /// <summary>Affichage ; null si non précisé (choix laissé au composant).</summary>
        public EParameterDisplayType? DisplayType { get; }

        /// <summary>Propriété de l'objet lié à afficher (Select / File).</summary>
        public string? DisplayProperty { get; }

        /// <summary>Propriété de navigation portant l'objet lié (Select / File).</summary>
        public string? NavigationProperty { get; }
    }
}

namespace BlazorParameter.Commons.Interfaces
{
    /// <summary>
    /// Élément d'une liste paramétrable : <typeparamref name="T"/> est l'entité persistée,
    /// <typeparamref name="TS"/> l'objet édité (projeté par <see cref="Mapper"/>).
    /// </summary>
    public abstract class AbstractParametrable<T, TS>
        where T : class, IEntity, new()
        where TS : AbstractParametrable<T, TS>, new()
    {
        public virtual string Id { get; set; } = string.Empty;

        /// <summary>Projection de l'entité vers l'objet édité.</summary>
        public abstract Expression<Func<T, TS>> Mapper { get; }

        /// <summary>Fabrique l'entité à créer à partir des valeurs éditées.</summary>
        public abstract Task<T> GetEntity();

        /// <summary>Reporte les valeurs éditées sur une entité existante.</summary>
        public abstract void EntityUpdater(T entity);
    }
}
