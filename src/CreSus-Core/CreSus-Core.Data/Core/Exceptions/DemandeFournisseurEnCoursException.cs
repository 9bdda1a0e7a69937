namespace Dravotra.CreSus.Core.Models.Exceptions;

/// <summary>
/// Exception levée lors de la création d'un fournisseur quand les paramètres du fournisseur ne permettent pas de savoir si le fournisseur existe déjà.
/// Déclenchement des procédures pour établir le fournisseur.
/// </summary>
public class DemandeFournisseurEnCoursException : Exception
{
    public DemandeFournisseurEnCoursException() { }
    public DemandeFournisseurEnCoursException(string message)
        : base(message)
    { }
}
