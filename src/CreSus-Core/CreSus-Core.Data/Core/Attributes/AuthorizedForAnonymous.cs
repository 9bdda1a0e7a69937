/*
 * Marker attribute carrying no data, so only its presence counts.
 */
namespace Dravotra.CreSus.Core.Models.Attributes;

public class AuthorizedForAnonymousAttribute : Attribute
{

    public AuthorizedForAnonymousAttribute()
    {
    }
}
