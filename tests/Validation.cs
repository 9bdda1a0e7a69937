using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models;

namespace Dravotra.CreSus.Core.Models.Tests;

internal static class Validation
{
    // Messages d'erreur que TryValidate donne pour un formulaire
    public static List<string?> Erreurs(IValidable validable)
    {
        // The returned bool is ignored; only the messages, in result order, are compared.
        validable.TryValidate(out var resultats);
        return resultats.Select(r => r.ErrorMessage).ToList();
    }
}
