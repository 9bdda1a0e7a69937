// Stand-in de la bibliothèque Com.Specidev.Lib (Com.Specidev.Lib.LinQUtils) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : seul CombineWithAnd y est appelé (en méthode statique).

using System.Linq.Expressions;

namespace Com.Specidev.Lib.LinQUtils
{
    public static class LinQUtils
    {
        /// <summary>Combine les prédicats par ET logique (même règle que Hydra.LinQ.LinQUtils).</summary>
        public static Expression<Func<T, bool>> CombineWithAnd<T>(Expression<Func<T, bool>>[] expressions)
            => Hydra.LinQ.LinQUtils.CombineWithAnd(expressions);
    }
}
