namespace Dravotra.CreSus.Core.Models.Exceptions;

/// <summary>
/// Exception levée lors d'une demande fournisseur Amont Manquant quand les interlocuteurs configurées ne peuvent lancer les procédures.
/// Déclenchement des procédures pour demander un fournisseur amont valide
/// </summary>
public class GererAmontException : Exception
{
    public GererAmontException() { }
}
