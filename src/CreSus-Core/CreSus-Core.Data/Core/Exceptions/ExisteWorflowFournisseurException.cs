/*
 * An exception type that adds only two constructors, one taking an optional message.
 */
namespace Dravotra.CreSus.Core.Models.Exceptions;

public class ExisteWorflowFournisseurException : Exception
{
    public ExisteWorflowFournisseurException() { }
    public ExisteWorflowFournisseurException(string message)
        : base(message)
    { }
}
