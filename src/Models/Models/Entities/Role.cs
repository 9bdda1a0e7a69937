/*
 * Defines a role entry that ties an identity name and a resource value to an optional user and to
 * one tool.
 */
using Dravotra.Utilisateurs.Models.Entities;
using Nabu.Data.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class Role : Entity
{
    public string IdentityName { get; set; }
    public string ResourceValueIdentity { get; set; }

    public string? UserId { get; set; }
    [ForeignKey("UserId")]
    public Utilisateur? User { get; set; }
    public EDravotraTool Tool { get; set; }
}
