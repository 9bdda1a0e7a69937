/*
 * Attribute storing rights passed as plain objects, each cast to Enum.
 */
namespace Dravotra.CreSus.Core.Models.Attributes;

public class AuthorizedForAttribute : Attribute
{
    public Enum[] Rights { get; }
    public AuthorizedForAttribute(params object[] rights)
    {
        Rights = [.. rights.Select(r => (Enum)r)];
    }
}
