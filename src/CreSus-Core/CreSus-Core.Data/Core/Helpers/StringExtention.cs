/*
 * Case- and whitespace-insensitive string matching helpers.
 */
namespace Dravotra.CreSus.Core.Models.Extentions;

public static class StringExtention
{
    public static string NormalizeString(this string str) => str.ToLower().Trim();
    /// <summary>
    /// A null substring becomes empty, which Contains always matches.
    /// </summary>
    public static bool NormalizedContains(this string str, string? substring) => str.NormalizeString().Contains(substring?.NormalizeString() ?? "");
}
