namespace Dravotra.CreSus.Core.Models.Exceptions;

/// <summary>
/// exception quand la génération du code d'un groupe échoue car la suivante est nulle dans le referentielCounter
/// </summary>
public class CodeGroupException : Exception
{
    public CodeGroupException() { }
    public CodeGroupException(string message)
        : base(message)
    { }


}
