// Stand-in de la bibliothèque Nabu (Nabu.Data.Querying) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : Specification (critère, tris, includes,
// split query), filtres (IFilterData) et mappers de projection (ISelectMapper…).

using System.Linq.Expressions;

namespace Nabu.Data.Querying
{
    /// <summary>
    /// Décrit une requête sur <typeparamref name="T"/> sans l'exécuter : critère, tri principal,
    /// tris secondaires et chemins de navigation à inclure. L'appelant lit ces membres pour les appliquer.
    /// </summary>
    public class Specification<T>
    {
        private readonly List<(Expression<Func<T, object>> Expression, bool Descending)> _thenBys = new();
        private readonly List<string> _includePaths = new();

        /// <summary>Filtre ; null = aucun filtre.</summary>
        public Expression<Func<T, bool>>? Criteria { get; set; }

        /// <summary>Demande une requête découpée (split query) pour les includes de collections.</summary>
        public bool AsSplitQuery { get; set; }

        /// <summary>Tri principal ; null = pas de tri.</summary>
        public Expression<Func<T, object>>? OrderByExpression { get; private set; }

        /// <summary>Sens du tri principal.</summary>
        public bool IsDescending { get; private set; }

        /// <summary>Tris secondaires, dans l'ordre de déclaration.</summary>
        public IReadOnlyList<(Expression<Func<T, object>> Expression, bool Descending)> ThenByExpressions => _thenBys;

        /// <summary>Chemins à inclure, en notation pointée (« Etapes.Valideur »).</summary>
        public IReadOnlyList<string> IncludePaths => _includePaths;

        /// <summary>Fixe le tri principal (remplace un tri précédent et ses tris secondaires).</summary>
        public Specification<T> OrderBy(Expression<Func<T, object>> orderBy, bool descending)
        {
            OrderByExpression = orderBy;
            IsDescending = descending;
            _thenBys.Clear();
            return this;
        }

        /// <summary>Ajoute un tri secondaire.</summary>
        public Specification<T> ThenBy(Expression<Func<T, object>> thenBy, bool descending)
        {
            _thenBys.Add((thenBy, descending));
            return this;
        }

        /// <summary>Inclut la navigation désignée ; ThenInclude prolonge ce chemin.</summary>
        public IIncludableSpecification<T, TProperty> Include<TProperty>(Expression<Func<T, TProperty>> navigation)
        {
            string path = IncludePath.Of(navigation);
            _includePaths.Add(path);
            return new IncludableSpecification<T, TProperty>(this, _includePaths.Count - 1, path);
        }

        internal void ReplaceInclude(int index, string path) => _includePaths[index] = path;
    }

    /// <summary>Résultat d'un Include, sur lequel on peut enchaîner ThenInclude.</summary>
    public interface IIncludableSpecification<T, out TProperty>
    {
        Specification<T> Specification { get; }

        /// <summary>Chemin pointé inclus jusqu'ici.</summary>
        string Path { get; }

        internal int Index { get; }
    }

    internal sealed class IncludableSpecification<T, TProperty>(Specification<T> specification, int index, string path)
        : IIncludableSpecification<T, TProperty>
    {
        public Specification<T> Specification { get; } = specification;
        public string Path { get; } = path;
        public int Index { get; } = index;
    }

    public static class IncludableSpecificationExtensions
    {
        /// <summary>Prolonge un include de collection par une navigation de ses éléments.</summary>
        public static IIncludableSpecification<T, TProperty> ThenInclude<T, TPrevious, TProperty>(
            this IIncludableSpecification<T, IEnumerable<TPrevious>> source, Expression<Func<TPrevious, TProperty>> navigation)
            => Extend<T, TProperty>(source.Specification, source.Index, source.Path, IncludePath.Of(navigation));

        /// <summary>Prolonge un include de référence par une navigation de l'objet inclus.</summary>
        public static IIncludableSpecification<T, TProperty> ThenInclude<T, TPrevious, TProperty>(
            this IIncludableSpecification<T, TPrevious> source, Expression<Func<TPrevious, TProperty>> navigation)
            => Extend<T, TProperty>(source.Specification, source.Index, source.Path, IncludePath.Of(navigation));

        private static IIncludableSpecification<T, TProperty> Extend<T, TProperty>(Specification<T> spec, int index, string basePath, string next)
        {
            string path = basePath + "." + next;
            spec.ReplaceInclude(index, path);
            return new IncludableSpecification<T, TProperty>(spec, index, path);
        }
    }

    internal static class IncludePath
    {
        /// <summary>Lit « x => x.A.B » en « A.B » (les conversions de type sont ignorées).</summary>
        public static string Of(LambdaExpression navigation)
        {
            var names = new Stack<string>();
            Expression? node = navigation.Body;
            while (true)
            {
                while (node is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs } u)
                    node = u.Operand;
                if (node is MemberExpression member)
                {
                    names.Push(member.Member.Name);
                    node = member.Expression;
                    continue;
                }
                if (node is ParameterExpression && names.Count > 0)
                    return string.Join(".", names);
                throw new ArgumentException($"Include attend une chaîne de propriétés, pas « {navigation.Body} ».", nameof(navigation));
            }
        }
    }

    /// <summary>Données de filtre d'une grille.</summary>
    public interface IFilterData
    {
        /// <summary>Remet les filtres à leur état initial.</summary>
        void ReinitFilters();

        /// <summary>Fournit un nouveau filtre vide du même genre.</summary>
        IFilterData GetNewFilterEmpty();
    }

    /// <summary>Filtre capable de produire la spécification de requête sur <typeparamref name="T"/>.</summary>
    public interface IFilterData<T> : IFilterData
    {
        Specification<T> GetSpecification();
    }

    /// <summary>Projection d'une source vers une vue, exprimée pour être traduite par le fournisseur LINQ.</summary>
    public interface ISelectMapper<TSource, TView>
    {
        Expression<Func<TSource, TView>> Mapper { get; }
    }

    /// <summary>Projection dont l'expression dépend d'un contexte fixé avant l'appel.</summary>
    public interface ISelectMapperWithContext<TSource, TView, TContext> : ISelectMapper<TSource, TView>
    {
        TContext? MapperContext { get; set; }
    }
}
