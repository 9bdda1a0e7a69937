namespace Dravotra.CreSus.Core.Models.Exceptions;

/// <summary>
/// Exception levée lors de la synchronisation des agences quand une agence non reconnue par le référentiel est fournie en paramètre
/// </summary>
public class ErrorAgenceException : Exception
{
    public ErrorAgenceException() { }
    public ErrorAgenceException(string message)
        : base(message)
    { }
}
