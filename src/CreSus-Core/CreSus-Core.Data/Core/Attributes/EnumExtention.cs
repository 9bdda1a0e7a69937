/*
 * Sorts enum values by an integer rank attached to each member with EnumPriorityAttribute: the
 * comparer reads that rank on both values, and the extension orders a sequence with the shared
 * comparer instance.
 */
using Hydra.Enum.Extents;
using Hydra.LinQ;
using System.Reflection;

namespace Dravotra.CreSus.Core.Models.Attributes;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class EnumPriorityAttribute(int priority) : Attribute
{
    public int Priority { get; private set; } = priority;
}

public class EnumPriorityComparer<T> : IComparer<T> where T : Enum
{
    public static EnumPriorityComparer<T> Instance = new EnumPriorityComparer<T>();
    private EnumPriorityComparer() { }

    public int Compare(T? x, T? y)
    {
        // A null value, or one whose attribute lookup yields null, throws
        // CustomAttributeFormatException.
        var attrX = x?.GetAttribute<EnumPriorityAttribute>() ?? throw new CustomAttributeFormatException("no attribute of type : EnumPriorityAttribute found" );
        var attrY = y?.GetAttribute<EnumPriorityAttribute>() ?? throw new CustomAttributeFormatException("no attribute of type : EnumPriorityAttribute found");
        // Ascending order, so priority 1 sorts before 5.
        return attrX.Priority.CompareTo(attrY.Priority);
    }
}

public static class EnumIEnumerableExtent
{
    public static IEnumerable<T> OrderedByEnumPriority<T>(this IEnumerable<T> collection) where T : Enum
        => collection.OrderBy(e => e, EnumPriorityComparer<T>.Instance);
}
