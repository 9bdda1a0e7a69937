/*
 * Builds static lookups that link workflow types, validation steps and roles, then answers step
 * queries from a user's role identity names. On first use of the class, the static constructor
 * reflects over the role types that RightsFactoryCreSus serves. For each role it fetches the
 * rights and keeps the step rights keyed by role name. It also builds a reverse index from each
 * step to the roles that grant it. The GetEtapes overloads turn role names into their rights and
 * then into a distinct list of steps. GetEtapesHistorique returns the other steps of every
 * workflow that the user's own steps belong to.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Rights;
using Dravotra.Utilisateurs.Models.Roles;
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Humbaba.Authorization;
using Humbaba.Authorization.Services;


namespace Dravotra.CreSus.Core.Models.Helpers;

/// <summary>
/// Helper pour faire le pont entre les rôles et les validations suivant le paramétrage Worklow indiqué en static
/// il contient également des méthodes permettant de récupèrer les etapes suivant le role de cet utilisateur
/// </summary>
public static class WorkflowHelper
{
    /// <summary>
    /// Fixed steps per workflow type, in listed order. A type with no entry here yields no steps.
    /// </summary>
    public static Dictionary<ETypeWorkflow, List<EWorkflowValidation>> WorkflowValidations { get; } =
        new Dictionary<ETypeWorkflow, List<EWorkflowValidation>>()
        {
            {ETypeWorkflow.DemandeFournisseur , [EWorkflowValidation.Document_niveau1] },
            {ETypeWorkflow.Fournisseur , [EWorkflowValidation.Fournisseur_niveau1, EWorkflowValidation.Fournisseur_niveau2] },
            {ETypeWorkflow.ContratSousTraitance , [EWorkflowValidation.ContratSousTraitance_niveau1, EWorkflowValidation.ContratSousTraitance_niveau2] }
        };
    /// <summary>
    /// Keyed by role IdentityName. Only ValidationEtapeRight entries from the role's rights are
    /// kept.
    /// </summary>
    public static Dictionary<string, List<ValidationEtapeRight>> RolesEtapeRights { get; } = new Dictionary<string, List<ValidationEtapeRight>>();

    /// <summary>
    /// Distinct steps per role, derived from RolesEtapeRights.
    /// </summary>
    public static Dictionary<string, List<EWorkflowValidation>> RolesValidations { get; } = new Dictionary<string, List<EWorkflowValidation>>();
    /// <summary>
    /// A step that no role grants has no key, so GetMinRoleRequis and GetRolesRequis throw
    /// KeyNotFoundException for it.
    /// </summary>
    public static Dictionary<EWorkflowValidation, List<AbstractCreSusRole>> ValidationsRoles { get; } = new Dictionary<EWorkflowValidation, List<AbstractCreSusRole>>();

    // remplit les dictionnaires depuis les droits que RightsFactoryCreSus donne à chaque rôle qu'elle sert
    static WorkflowHelper()
    {
        // A single factory instance answers GetRights for every role type.
        RightsFactoryCreSus factory = new();
        // Each closed IRightsFactory<TRole> interface gives one role. Implementing it for two
        // roles means two passes.
        foreach (Type rightsFactory in typeof(RightsFactoryCreSus).GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRightsFactory<>)))
        {
            // The role type needs a public parameterless constructor.
            var role = (AbstractDravotraRole)Activator.CreateInstance(rightsFactory.GetGenericArguments()[0])!;
            // GetRights is called through this interface's MethodInfo with one null argument.
            // Result blocks until the task finishes, so initialisation waits for every role's
            // rights.
            Right[] rights = ((Task<Right[]>)rightsFactory.GetMethod(nameof(IRightsFactory<RPasAccesCreSus>.GetRights))!.Invoke(factory, [null])!).Result;
            // Two role types sharing an IdentityName overwrite each other here, yet both still get
            // added to ValidationsRoles.
            RolesEtapeRights[role.IdentityName] = rights.OfType<ValidationEtapeRight>().ToList();
            RolesValidations[role.IdentityName] = GetEtapes(RolesEtapeRights[role.IdentityName]).ToList();
            foreach (EWorkflowValidation validation in RolesValidations[role.IdentityName])
            {
                // The list is created the first time a role grants this step.
                if (!ValidationsRoles.TryGetValue(validation, out var roles))
                    ValidationsRoles[validation] = roles = new List<AbstractCreSusRole>();
                // If a served role is not an AbstractCreSusRole, this cast throws inside the
                // static constructor, and every later use of the class then fails with
                // TypeInitializationException.
                roles.Add((AbstractCreSusRole)role);
            }
        }
    }

    // soit le rôle le plus large donnant droit à la validation soit le premier s'il y en a plusieurs
    static public AbstractCreSusRole GetMinRoleRequis(this EWorkflowValidation validation) => ValidationsRoles[validation].Min(RoleComparer.Instance)!;
    /// <summary>
    /// Lazy: the roles are sorted by RoleComparer only when enumerated.
    /// </summary>
    static public IEnumerable<AbstractCreSusRole> GetRolesRequis(EWorkflowValidation validation) => ValidationsRoles[validation].Order(RoleComparer.Instance);

    /// <summary>
    /// Role names with no entry are skipped. A repeated name adds its rights twice, which GetEtapes
    /// then deduplicates.
    /// </summary>
    static private IEnumerable<ValidationEtapeRight> GetValidationEtapeRight(IEnumerable<string> userRoleIdentities)
    {
        List<ValidationEtapeRight> res = new();
        foreach (string role in userRoleIdentities)
        {
            if (RolesEtapeRights.TryGetValue(role, out var roleRights))
                res.AddRange(roleRights);
        }
        return res;
    }


    /// <returns>les workflowEtapes pondérer si l'utilisateur a un role plus haut</returns>
    static public IEnumerable<EWorkflowValidation> GetEtapes(Utilisateur user) => GetEtapes(GetValidationEtapeRight(user.Roles.Select(r => r.IdentityName)));
    static public IEnumerable<EWorkflowValidation> GetEtapes(IEnumerable<string> userRoleIdentities) => GetEtapes(GetValidationEtapeRight(userRoleIdentities));
    /// <summary>
    /// Distinct keeps each step's first occurrence in the order of the rights.
    /// </summary>
    static public IEnumerable<EWorkflowValidation> GetEtapes(IEnumerable<ValidationEtapeRight> validationRights)
        => validationRights.SelectMany(d => d.Validations).Distinct();

    static public IEnumerable<EWorkflowValidation> GetEtapes(ETypeWorkflow typeWorkflow) => WorkflowValidations.GetValueOrDefault(typeWorkflow) ?? [];
    /// <summary>
    /// Returns the same steps as GetEtapes for these rights, as a list.
    /// </summary>
    static public IEnumerable<EWorkflowValidation> GetEtapesNMoinsUn(Utilisateur user) => GetEtapesNMoinsUn(user.Roles.Select(r => r.IdentityName));
    static public IEnumerable<EWorkflowValidation> GetEtapesNMoinsUn(IEnumerable<string> userRoles) => GetEtapesNMoinsUn(GetValidationEtapeRight(userRoles));
    static public IEnumerable<EWorkflowValidation> GetEtapesNMoinsUn(IEnumerable<ValidationEtapeRight> validationRights)
        => GetEtapes(validationRights).ToList();

    static public IEnumerable<EWorkflowValidation> GetEtapesMonWorkflow(Utilisateur user) => GetEtapesMonWorkflow(user.Roles.Select(r => r.IdentityName));
    static public IEnumerable<EWorkflowValidation> GetEtapesMonWorkflow(IEnumerable<string> userRoles) => GetEtapesMonWorkflow(GetValidationEtapeRight(userRoles));
    /// <summary>
    /// Same result as GetEtapesNMoinsUn: the user's distinct steps as a list.
    /// </summary>
    static public IEnumerable<EWorkflowValidation> GetEtapesMonWorkflow(IEnumerable<ValidationEtapeRight> validationRights)
        => GetEtapes(validationRights).ToList();


    static public IEnumerable<EWorkflowValidation> GetEtapesHistorique(Utilisateur user) => GetEtapesHistorique(user.Roles.Select(r => r.IdentityName));
    static public IEnumerable<EWorkflowValidation> GetEtapesHistorique(IEnumerable<string> userRoles) => GetEtapesHistorique(GetValidationEtapeRight(userRoles));
    static public IEnumerable<EWorkflowValidation> GetEtapesHistorique(IEnumerable<ValidationEtapeRight> validationRights)
    {
        // Left lazy, so it is enumerated both by the loop and by Except.
        IEnumerable<EWorkflowValidation> validations = GetEtapes(validationRights);
        List<ETypeWorkflow> workflowsValides = [];
        foreach (var validation in validations)
        {
            // A step listed in several workflows brings in all of them.
            var workFlowValides = WorkflowValidations.Where(p => p.Value.Contains(validation)).Select(p => p.Key);

            workflowsValides.AddRange(workFlowValides);
        }

        var allvalidations = new List<EWorkflowValidation>();
        // Distinct stops a workflow's steps from being added once per step the user holds in it.
        foreach (var work in workflowsValides.Distinct())
            if (WorkflowValidations.TryGetValue(work, out var listValidations))
                allvalidations.AddRange(listValidations);

        // Example: rights giving only Fournisseur_niveau1 lead to workflow Fournisseur, whose
        // steps are niveau1 and niveau2, so the result is [Fournisseur_niveau2]. Except also
        // removes duplicates.
        return allvalidations.Except(validations).ToList();
    }

}
