/*
 * Exception that can only be built with a message.
 */
namespace Dravotra.CreSus.Core.Models.Exceptions;

public class SynchronisationException : Exception
{
    public SynchronisationException(string message)
    : base(message)
    { }
}
