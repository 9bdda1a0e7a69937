namespace Dravotra.CreSus.Core.Models.Exceptions;

/// <summary>
/// Exception levée lors de la création d'un fournisseur quand il y a un fournisseur existant avec le même numéro Siret
/// </summary>
public class SiretExistException : Exception
{
    public SiretExistException() { }
    public SiretExistException(string message)
        : base(message)
    { }
}
