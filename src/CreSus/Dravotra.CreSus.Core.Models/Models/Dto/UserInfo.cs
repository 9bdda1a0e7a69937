/*
 * Describes the connected user and supplies an expression that projects a Utilisateur entity into
 * that description. Because Mapper is an expression tree rather than a compiled delegate, the
 * projection, including roles and authorized agencies, can be composed into a query over users.
 * Mapper is excluded from JSON and data-contract serialization, so only the data properties are
 * sent. Expire is not set by the projection.
 */
using System.Text.Json.Serialization;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Dto;

public class CreSusConnectedUserInfo : ISelectMapper<Utilisateur, CreSusConnectedUserInfo>
{
    public DateTime? Expire { get; set; }
    public string? UserId { get; set; }
    public string? Identifiant { get; set; }
    public string? DisplayName { get; set; }
    public string? Email { get; set; }
    public bool IsConnected { get; set; }
    public string? AgencePrincipal { get; set; }

    public ConnectedUserRole[] Roles { get; set; } = Array.Empty<ConnectedUserRole>();

    public string[] AuthorizedAgences { get; set; } = Array.Empty<string>();

    /// <summary>
    /// AuthorizedAgences keeps the resource value of each CreSus role except the one RoleHelper
    /// names for RPasAccesCreSus. For example, roles (CreSus, other role, A1), (CreSus, that role,
    /// A2) and (another tool, x, A3) yield [A1]. DisplayName is the surname, then a space, then the
    /// first name.
    /// </summary>
    [IgnoreDataMember]
    [JsonIgnore]
    public Expression<Func<Utilisateur, CreSusConnectedUserInfo>> Mapper => user => new()
    {
        UserId = user.Id,
        Identifiant = user.Identifiant,
        Email = user.Email,
        DisplayName = $"{user.Nom} {user.Prenom}",
        IsConnected = true,
        AgencePrincipal = user.Agence,

        Roles = user.Roles.Select(r => new ConnectedUserRole
        {
            IdentityName = r.IdentityName,
            ResourceValueIdentity = r.ResourceValueIdentity,
            Tool = r.Tool
        }).ToArray(),

        AuthorizedAgences = user.Roles
            .Where(r => r.Tool == EDravotraTool.CreSus && r.IdentityName != RoleHelper.GetIdentifiantName<RPasAccesCreSus>())
            .Select(r => r.ResourceValueIdentity)
            .ToArray()
    };
}


public class ConnectedUserRole
{
    public string? IdentityName { get; set; }
    public EDravotraTool Tool { get; set; }
    public string? ResourceValueIdentity { get; set; }
}
