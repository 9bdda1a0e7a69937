// Stand-in de la bibliothèque Humbaba (Humbaba.Authorization, Humbaba.Authorization.Services) de l'éditeur,
// qu'aucun registre ne sert. Écrit d'après les appels de Dravotra.CreSus.Core.Models : droits, rôles,
// fabriques de rôles et de droits, données d'API portant leurs ressources.

using System.Reflection;

namespace Humbaba.Authorization
{
    /// <summary>Élément d'autorisation capable de produire une nouvelle instance de lui-même.</summary>
    public interface IHumbabaAuthorize
    {
        /// <summary>Nouvelle instance, sans ressource.</summary>
        IHumbabaAuthorize Instantiate();

        /// <summary>Nouvelle instance, attachée à la ressource donnée.</summary>
        IHumbabaAuthorize Instantiate(string sourceValueIdentity);
    }

    /// <summary>Données d'API rattachées à des ressources (ex. agences) sur lesquelles vérifier les droits.</summary>
    public interface IResourceApiData
    {
        string[] IResourceIdentifiers { get; }
    }

    /// <summary>Droit, éventuellement limité à une ressource.</summary>
    public abstract class Right : IHumbabaAuthorize
    {
        protected Right() { }

        protected Right(string? resourceValueIdentity) => ResourceValueIdentity = resourceValueIdentity;

        /// <summary>Ressource à laquelle le droit s'applique ; null = toutes.</summary>
        public string? ResourceValueIdentity { get; protected set; }

        /// <summary>Nouvelle instance du type concret du droit, via son constructeur sans paramètre.</summary>
        public virtual IHumbabaAuthorize Instantiate()
        {
            ConstructorInfo ctor = GetType().GetConstructor(Type.EmptyTypes)
                ?? throw new InvalidOperationException($"{GetType().FullName} n'a pas de constructeur sans paramètre.");
            return (IHumbabaAuthorize)ctor.Invoke(null);
        }

        /// <summary>
        /// Nouvelle instance du type concret du droit pour la ressource donnée : constructeur (string) s'il existe,
        /// sinon constructeur sans paramètre puis affectation de la ressource.
        /// </summary>
        public virtual IHumbabaAuthorize Instantiate(string sourceValueIdentity)
        {
            ConstructorInfo? withResource = GetType().GetConstructor(new[] { typeof(string) });
            if (withResource is not null)
                return (IHumbabaAuthorize)withResource.Invoke(new object?[] { sourceValueIdentity });

            var right = (Right)Instantiate();
            right.ResourceValueIdentity = sourceValueIdentity;
            return right;
        }
    }

    /// <summary>Rôle, éventuellement limité à une ressource.</summary>
    public abstract class Role
    {
        /// <summary>Ressource à laquelle le rôle s'applique ; null = toutes.</summary>
        public string? ResourceValueIdentity { get; set; }
    }
}

namespace Humbaba.Authorization.Services
{
    /// <summary>Donne les droits que confère le rôle <typeparamref name="TRole"/> sur une ressource.</summary>
    public interface IRightsFactory<TRole> where TRole : Role
    {
        Task<Right[]> GetRights(string resourceValueIdentity);
    }

    /// <summary>Fabrique de rôles à partir de leur type.</summary>
    public class RoleFactory
    {
        /// <summary>Instancie le type de rôle (constructeur sans paramètre) et l'attache à la ressource.</summary>
        public Task<Role> MakeRole(Type roleType, string? resourceValueIdentity)
        {
            var role = (Role)Activator.CreateInstance(roleType)!;
            role.ResourceValueIdentity = resourceValueIdentity;
            return Task.FromResult(role);
        }
    }
}
