using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models;
using Dravotra.CreSus.Core.Models.Models.Api;
using Dravotra.CreSus.Core.Models.Models.Dto;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.FormDatas;
using Dravotra.CreSus.Core.Models.Rights;
using Dravotra.Utilisateurs.Models.Entities;
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Dravotra.Utilisateurs.Models.Roles.Portail;
using Humbaba.Authorization;
using Humbaba.Authorization.Services;
using Role = Dravotra.CreSus.Core.Models.Models.Entities.Role;

namespace Dravotra.CreSus.Core.Models.Tests;

public class DroitsTests
{
    // Appel de IRightsFactory<TRole>.GetRights pour le type de rôle donné, comme le fait Humbaba
    private static Task<Right[]> Droits(Type role, string agence = "AG1") =>
        (Task<Right[]>)typeof(IRightsFactory<>).MakeGenericType(role).GetMethod("GetRights")!.Invoke(new RightsFactoryCreSus(), [agence])!;

    [Fact]
    public async Task GetRights_donne_les_droits_du_role_cree_pour_l_agence()
    {
        // The role is created from its full type name.
        var role = await new RoleFactory().MakeRole(typeof(RManagerCreSus).FullName!, "AG1");
        IRightsFactory<RManagerCreSus> fabrique = new RightsFactoryCreSus();

        var droits = await fabrique.GetRights(role.ResourceValueIdentity!);

        Assert.IsType<RManagerCreSus>(role);
        // An agency-scoped right carries the agency. A global right has a null identity.
        Assert.Equal("AG1", Assert.Single(droits.OfType<WorkflowData>()).ResourceValueIdentity);
        Assert.Null(Assert.Single(droits.OfType<AccesWorkflow>()).ResourceValueIdentity);
        // un droit global réinstancié pour une autre agence reste global
        Assert.Null(Assert.IsType<AccesWorkflow>(droits.OfType<AccesWorkflow>().Single().Instantiate("AG2")).ResourceValueIdentity);
    }

    [Theory]
    [InlineData(typeof(RPasAccesCreSus), typeof(AccesFournisseur), false)]
    [InlineData(typeof(RDemandeurCreSus), typeof(AccesWorkflow), true)]
    [InlineData(typeof(RManagerCreSus), typeof(Validation_2_ContratSousTraitanceWorkflow), false)]
    [InlineData(typeof(RAcheteurLocalCreSus), typeof(EditionStatutFournisseur), false)]
    [InlineData(typeof(RAcheteurPlaqueCreSus), typeof(EditionStatutFournisseur), true)]
    [InlineData(typeof(RAdministrateurCreSusCreSus), typeof(AccesParametrage), true)]
    [InlineData(typeof(RGestionnairePortail), typeof(EditionAdminGestionRole), false)]
    [InlineData(typeof(RSuperviseurPortail), typeof(EditionAdminGestionRole), true)]
    public async Task GetRights_differe_selon_le_role(Type role, Type droit, bool accorde)
    {
        var droits = await Droits(role);

        // Only the exact type counts, so a derived right type does not match.
        Assert.Equal(accorde, droits.Any(d => d.GetType() == droit));
    }

    [Fact]
    public void DroitsHelper_donne_les_droits_du_role_et_le_role_minimal()
    {
        var droit = EDroitCreSus.TableauDeBord_IgnoreLimits;
        var manager = new UserRight { Droits = DroitsHelper.GetDroits(ERoleCreSus.Manager) };
        var approvisionneur = new UserRight { Droits = DroitsHelper.GetDroits(ERoleCreSus.Approvisionneur) };

        Assert.False(manager.HasRight(droit));
        Assert.True(approvisionneur.HasRight(droit));
        Assert.Equal(ERoleCreSus.Approvisionneur, DroitsHelper.GetMinRoleRequis(droit));
        // The roles from the fourth onward, in declaration order, which starts at Approvisionneur,
        // the minimum role for this right.
        Assert.Equal(Enum.GetValues<ERoleCreSus>()[3..], DroitsHelper.GetRolesRequis(droit));
        // The role order is the enum declaration order.
        Assert.Equal(Enum.GetValues<ERoleCreSus>(), DroitsHelper.OrderedRoles);
        // A portal role yields no CreSus rights.
        Assert.Empty(DroitsHelper.GetDroitsPortail(ERolePortail.Admin));
    }

    [Fact]
    public void RoleComparer_range_du_role_le_moins_large_au_plus_large()
    {
        AbstractCreSusRole?[] roles = [new RAdministrateurAgenceCreSus(), new RManagerCreSus(), null, new RPasAccesCreSus(), new RAcheteurPlaqueCreSus()];

        var ordre = roles.Order(RoleComparer.Instance).Select(r => r?.IdentityName);

        // A null role sorts before every role.
        Assert.Equal([null, "RPasAccesCreSus", "RManagerCreSus", "RAcheteurPlaqueCreSus", "RAdministrateurAgenceCreSus"], ordre);
    }

    private static Utilisateur Utilisateur(string? tableauxDeBord = null)
    {
        var utilisateur = new Utilisateur
        {
            Nom = "Durand", Prenom = "Léa", Identifiant = "ldurand", Email = "lea@societe.fr", Agence = "AG1",
            Role = ERoleCreSus.Manager, Seuil = 1000, ServiceId = "s1", TableauDeBordJson = tableauxDeBord,
        };
        // One role per agency. AG3 has a role but no agency link.
        foreach (var (role, agence) in new[] { ("RManagerCreSus", "AG1"), ("RAcheteurLocalCreSus", "AG2"), ("RPasAccesCreSus", "AG3") })
            utilisateur.Roles.Add(new Role { IdentityName = role, ResourceValueIdentity = agence, Tool = EDravotraTool.CreSus });
        utilisateur.UserAgenceLinks.AddRange([new UserAgenceLink { IdAgence = "AG1", Seuil = 1000 }, new UserAgenceLink { IdAgence = "AG2", Seuil = 5000 }]);
        return utilisateur;
    }

    [Fact]
    public void Mappers_des_utilisateurs_et_de_l_utilisateur_connecte()
    {
        var utilisateur = Utilisateur();

        var vue = new UserMapper().Mapper.Compile()(utilisateur);
        var connecte = new CreSusConnectedUserInfo().Mapper.Compile()(utilisateur);

        Assert.Equal((utilisateur.Id, "Durand", "Léa", "lea@societe.fr", "AG1"), (vue.Id, vue.Nom, vue.Prenom, vue.Email, vue.Agence));
        Assert.Equal("Durand Léa", connecte.DisplayName);
        Assert.Equal("AG1", connecte.AgencePrincipal);
        Assert.Equal(3, connecte.Roles.Length);
        // AG3 is not listed, so only AG1 and AG2 appear.
        Assert.Equal(["AG1", "AG2"], connecte.AuthorizedAgences);
    }

    [Fact]
    public void EditionRoleFormData_lit_le_role_et_le_seuil_de_l_agence_du_contexte()
    {
        // The context agency AG2 supplies the role and the threshold (5000 from its link). The
        // principal role still comes from agency AG1.
        var formulaire = new EditionRoleFormData { MapperContext = "AG2" }.Mapper.Compile()(Utilisateur());

        Assert.Equal("RAcheteurLocalCreSus", formulaire.Role);
        Assert.Equal("RManagerCreSus", formulaire.RolePrincipale);
        Assert.Equal(5000, formulaire.Seuil);
        Assert.Equal(["AG2"], formulaire.EnabledAgenceId!);
        Assert.Equal(["AG2"], formulaire.IResourceIdentifiers);
        Assert.False(formulaire.IsEditRolePrincipal());
    }

    [Fact]
    public void UserFormData_reprend_l_utilisateur_et_ses_tableaux_de_bord()
    {
        // The dashboards are stored as a JSON array. With no JSON the list is empty, not null.
        var formulaire = new UserFormData(Utilisateur("[\"tdb1\",\"tdb2\"]"));

        Assert.Equal(("ldurand", ERoleCreSus.Manager, 1000d, "s1", "AG1"), (formulaire.Identifiant, formulaire.Role, formulaire.Seuil, formulaire.ServiceId, formulaire.Agence));
        Assert.Equal(["tdb1", "tdb2"], formulaire.TableauDeBords);
        Assert.Empty(new UserFormData(Utilisateur()).TableauDeBords);
    }
}
