/*
 * Exception type with only a default and a message constructor, adding no data.
 */
namespace Dravotra.CreSus.Core.Models.Exceptions;

public class ExpirationLinkDemandeFournisseurException : Exception
{
    public ExpirationLinkDemandeFournisseurException() { }
    public ExpirationLinkDemandeFournisseurException(string message)
        : base(message)
    { }
}
