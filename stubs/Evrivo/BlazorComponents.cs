// Stand-in de la bibliothèque com.evrivo.lib.BlazorComponents de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models.

namespace com.evrivo.lib.BlazorComponents.Models.Enums
{
    /// <summary>
    /// État d'un bouton icône. La bibliothèque cliente ne s'en sert que comme type de propriété
    /// et ne nomme aucune valeur : aucune n'est déclarée ici.
    /// </summary>
    public enum EIconButtonState
    {
    }
}
