using Anum.Miscellaneous.Attributes;
using Microsoft.Extensions.DependencyInjection;

namespace Dravotra.CreSus.Core.Models.Attributes;

/// <summary>
/// Permet de marquer une classe comme un interface applicative afin d'en automatiser l'injection. 
/// </summary>
public class FrontCreSusServiceAttribute : ServiceAttribute
{
    /// <inheritdoc/>
    public FrontCreSusServiceAttribute() : base() { }
    /// <inheritdoc/>
    public FrontCreSusServiceAttribute(ServiceLifetime lifetime) : base(lifetime) { }
    /// <inheritdoc/>
    public FrontCreSusServiceAttribute(bool optional) : base(optional) { }
    /// <inheritdoc/>
    public FrontCreSusServiceAttribute(ServiceLifetime lifetime, bool optional) : base(lifetime, optional) { }
}
