// Stand-in de la bibliothèque Anum (Anum.Miscellaneous.Attributes) de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models (FrontCreSusServiceAttribute en dérive).

using Microsoft.Extensions.DependencyInjection;

namespace Anum.Miscellaneous.Attributes
{
    /// <summary>
    /// Marque un type à enregistrer automatiquement dans l'injection de dépendances,
    /// avec sa durée de vie (Scoped par défaut) et s'il est facultatif.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    public class ServiceAttribute : Attribute
    {
        public ServiceAttribute() : this(ServiceLifetime.Scoped, false) { }

        public ServiceAttribute(ServiceLifetime lifetime) : this(lifetime, false) { }

        public ServiceAttribute(bool optional) : this(ServiceLifetime.Scoped, optional) { }

        public ServiceAttribute(ServiceLifetime lifetime, bool optional)
        {
            Lifetime = lifetime;
            Optional = optional;
        }

        public ServiceLifetime Lifetime { get; }

        public bool Optional { get; }
    }
}
