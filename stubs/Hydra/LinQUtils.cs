// Stand-in de la bibliothèque Hydra (Hydra.LinQ) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : combinaison de prédicats en ET / OU.

using System.Linq.Expressions;

namespace Hydra.LinQ
{
    public static class LinQUtils
    {
        /// <summary>
        /// Combine les prédicats par ET logique (AndAlso) en une seule lambda à paramètre unique,
        /// traduisible par un fournisseur LINQ et compilable ; sans prédicat, le résultat est « toujours vrai ».
        /// </summary>
        public static Expression<Func<T, bool>> CombineWithAnd<T>(this Expression<Func<T, bool>>[] expressions)
            => Combine(expressions, Expression.AndAlso, neutral: true);

        /// <summary>
        /// Combine les prédicats par OU logique (OrElse) ; sans prédicat, le résultat est « toujours faux ».
        /// </summary>
        public static Expression<Func<T, bool>> CombineWithOr<T>(this Expression<Func<T, bool>>[] expressions)
            => Combine(expressions, Expression.OrElse, neutral: false);

        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>>[] expressions,
            Func<Expression, Expression, BinaryExpression> join, bool neutral)
        {
            if (expressions.Length == 0)
            {
                var any = Expression.Parameter(typeof(T), "x");
                return Expression.Lambda<Func<T, bool>>(Expression.Constant(neutral), any);
            }

            // Paramètre commun : celui du premier prédicat ; les autres corps y sont rebranchés.
            ParameterExpression parameter = expressions[0].Parameters[0];
            Expression body = expressions[0].Body;
            foreach (var part in expressions.Skip(1))
            {
                Expression rebound = new ParameterRebinder(part.Parameters[0], parameter).Visit(part.Body);
                body = join(body, rebound);
            }
            return Expression.Lambda<Func<T, bool>>(body, parameter);
        }

        /// <summary>Remplace un paramètre de lambda par un autre dans un arbre d'expression.</summary>
        private sealed class ParameterRebinder(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node)
                => node == from ? to : base.VisitParameter(node);
        }
    }
}
