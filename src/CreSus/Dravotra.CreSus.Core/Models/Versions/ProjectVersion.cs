/*
 * Builds a description of the running program from its entry assembly: the given project name, a
 * version trimmed to three numbers and the target framework's display name. Type extensions read
 * the DisplayName and Detail attributes declared below and supply defaults when a type lacks them.
 */
using System;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;

namespace Dravotra.CreSus.Core.Models
{
    public class ProjectVersion
    {
        public string ProjectName { get; set; }
        public string Version { get; set; }

        public string TargetFramework { get; set; }
        public ProjectVersion(string projectName)
        {
            ProjectName = projectName;
            // Keeps only the version's leading numeric part, so "2.4.1+abc" gives "2.4.1".
            Version = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().FormatedVersion();

            TargetFramework = Assembly.GetEntryAssembly().GetCustomAttribute<TargetFrameworkAttribute>().FrameworkDisplayName ;
        }
    }
    public static class AssemblyInformationalVersionAttributeExtent
    {
        public static string FormatedVersion(this AssemblyInformationalVersionAttribute attribute)
        {
            string version = attribute.InformationalVersion;
            // Anchored only at the start, so suffixes such as "-beta" are dropped, while "2.4"
            // fails to match and throws.
            Regex regex = new Regex(@"^\d+\.\d+\.\d+");
            Match match = regex.Match(version);

            if (!match.Success)
            {
                throw new NotSupportedException("Format de version invalide");
            }
            return match.Value;
        }
    }
    public static class TypeExtension
    {
        public static string GetDisplayName(this Type type)
        {
            // Falls back to the type's full name when this namespace's DisplayNameAttribute is
            // absent.
            return type.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? type.FullName;
        }
        public static string GetDetail(this Type type)
        {
            // Yields an empty string, never null, when no DetailAttribute is present.
            return type.GetCustomAttribute<DetailAttribute>()?.Detail ?? "";
        }
    }
    public class DisplayNameAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }
    }
    public class DetailAttribute : Attribute
    {
        public string Detail { get; set; }
        public DetailAttribute(string detail)
        {
            Detail = detail;
        }
    }
}
