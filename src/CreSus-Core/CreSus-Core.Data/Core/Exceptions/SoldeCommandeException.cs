/*
 * An exception that can only be built with a message for its base.
 */
namespace Dravotra.CreSus.Core.Models.Exceptions;

public class SoldeCommandeException : Exception
{
    public SoldeCommandeException(string message) : base(message) { }
}
