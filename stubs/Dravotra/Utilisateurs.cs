// Stand-in de la bibliothèque Dravotra.Utilisateurs.Models de l'éditeur, qu'aucun registre ne sert.
// Écrit d'après les appels de Dravotra.CreSus.Core.Models : rôles Dravotra (CreSus, Portail), leur fabrique
// par nom d'identité, base des droits Dravotra et outil Dravotra.

using Humbaba.Authorization;

namespace Dravotra.Utilisateurs.Models.Entities
{
    /// <summary>Outil Dravotra auquel un rôle se rapporte.</summary>
    public enum EDravotraTool
    {
        CreSus,
    }
}

namespace Dravotra.Utilisateurs.Models.Rights
{
    /// <summary>Droit Dravotra, éventuellement limité à une ressource (agence…).</summary>
    public abstract class AbstractDravotraRight : Right
    {
        protected AbstractDravotraRight() { }

        protected AbstractDravotraRight(string? resourceValueIdentity) : base(resourceValueIdentity) { }
    }
}

namespace Dravotra.Utilisateurs.Models.Roles
{
    /// <summary>Rôle Dravotra : nom d'identité (stocké) et libellé affiché.</summary>
    public abstract class AbstractDravotraRole : Role
    {
        public abstract string IdentityName { get; }

        public abstract string DisplayName { get; }
    }

    /// <summary>Fabrique des rôles Dravotra connus à partir de leur nom d'identité.</summary>
    public static class DravotraRoleFactory
    {
        // Rôles connus : types concrets de ce module dérivant d'AbstractDravotraRole, indexés par nom d'identité.
        private static readonly Lazy<IReadOnlyDictionary<string, Type>> KnownRoles = new(() =>
            typeof(AbstractDravotraRole).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(AbstractDravotraRole).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) is not null)
                .ToDictionary(t => ((AbstractDravotraRole)Activator.CreateInstance(t)!).IdentityName, t => t, StringComparer.Ordinal));

        /// <summary>Nouvelle instance du rôle dont le nom d'identité est donné, attachée à la ressource.</summary>
        public static AbstractDravotraRole MakeRole(string identityName, string? resourceValueIdentity)
        {
            if (!KnownRoles.Value.TryGetValue(identityName, out Type? type))
                throw new ArgumentException($"Aucun rôle Dravotra connu pour « {identityName} ».", nameof(identityName));

            var role = (AbstractDravotraRole)Activator.CreateInstance(type)!;
            role.ResourceValueIdentity = resourceValueIdentity;
            return role;
        }
    }
}

namespace Dravotra.Utilisateurs.Models.Roles.CreSus
{
    using Dravotra.Utilisateurs.Models.Roles;

    /// <summary>Rôle de l'outil CreSus.</summary>
    public abstract class AbstractCreSusRole : AbstractDravotraRole { }

    public class RPasAccesCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RPasAccesCreSus);
        public override string DisplayName => "Pas d'accès";
    }

    public class RLecteurCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RLecteurCreSus);
        public override string DisplayName => "Lecteur";
    }

    public class RDemandeurCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RDemandeurCreSus);
        public override string DisplayName => "Demandeur";
    }

    public class RManagerCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RManagerCreSus);
        public override string DisplayName => "Manager";
    }

    public class RApprovisionneurCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RApprovisionneurCreSus);
        public override string DisplayName => "Approvisionneur";
    }

    public class RAcheteurLocalCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RAcheteurLocalCreSus);
        public override string DisplayName => "Acheteur local";
    }

    public class RAcheteurPlaqueCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RAcheteurPlaqueCreSus);
        public override string DisplayName => "Acheteur plaque";
    }

    public class RAdministrateurAgenceCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RAdministrateurAgenceCreSus);
        public override string DisplayName => "Administrateur d'agence";
    }

    public class RAdministrateurCreSusCreSus : AbstractCreSusRole
    {
        public override string IdentityName => nameof(RAdministrateurCreSusCreSus);
        public override string DisplayName => "Administrateur CreSus";
    }
}

namespace Dravotra.Utilisateurs.Models.Roles.Portail
{
    using Dravotra.Utilisateurs.Models.Roles;

    public class RSuperviseurPortail : AbstractDravotraRole
    {
        public override string IdentityName => nameof(RSuperviseurPortail);
        public override string DisplayName => "Superviseur du portail";
    }

    public class RGestionnairePortail : AbstractDravotraRole
    {
        public override string IdentityName => nameof(RGestionnairePortail);
        public override string DisplayName => "Gestionnaire du portail";
    }

    public class REvrivoPortail : AbstractDravotraRole
    {
        public override string IdentityName => nameof(REvrivoPortail);
        public override string DisplayName => "Evrivo (portail)";
    }
}
