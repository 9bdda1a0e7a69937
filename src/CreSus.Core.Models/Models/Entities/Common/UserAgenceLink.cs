using Dravotra.Communs.Models.Dto.TableauxDeBord;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

/// <summary>
/// Représente la liaison de l'utilisateur par rapport à son agence
/// </summary>
public class UserAgenceLink : Entity
{
    /// <summary>
    ///  Id de l'utilisateur
    /// </summary>
    public string IdUser { get; set; }
    /// <summary>
    /// Utilisateur
    /// </summary>
    [ForeignKey(nameof(IdUser))]
    public Utilisateur User { get; set; }
    /// <summary>
    /// Id de l'agence
    /// </summary>
    public string IdAgence { get; set; }
    /// <summary>
    /// Représente est-ce que l'agence est activée ou bien désactivé
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// Représente le seuil de l'agence
    /// </summary>
    public double? Seuil { get; set; }

    /// <summary>
    /// Représente le service
    /// </summary>
    public string IdService { get; set; }

    /// <summary>
    /// Visibilité des TDB
    /// </summary>
    [JsonIgnore]
    public virtual List<TableauDeBordUser> TableauDeBordUsers { get; set; } = new List<TableauDeBordUser>();
}

/// <summary>
/// Représente les associations entre agence, user et tableau de bord
/// </summary>
[Index(nameof(IdTdB), nameof(IdUserAgenceLink), IsUnique = true)]
public class TableauDeBordUser : Entity
{
    /// <summary>
    /// Tableau de bord
    /// </summary>
    public string IdTdB { get; set; }

    /// <summary>
    /// Type d'activation
    /// </summary>
    public ETdbActivationType Type { get; set; }
    
    /// <summary>
    /// Liaison entre user, agence
    /// </summary>
    public string IdUserAgenceLink { get; set; }

    /// <summary>
    /// Liaison entre user, agence
    /// </summary>
    [ForeignKey(nameof(IdUserAgenceLink))]
    public UserAgenceLink UserAgenceLink { get; set; }
}
