using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

/// <summary>
/// Table de liaison entre une étape est son validateur (les affecations dependent de l'étape ex : Direction peut etre validateur de votre étape 2 pour les commandes)
/// </summary>
public class EtapeValideurLink : AbstractEntityAchat
{
    /// <summary>
    /// Etape associée
    /// </summary>
    public string IdEtapeWorkflow { get; set; }
    
    /// <summary>
    /// Etape associée
    /// </summary>
    [ForeignKey(nameof(IdEtapeWorkflow))]
    public EtapeWorkflow? EtapeWorkflow { get; set; }
    
    /// <summary>
    /// Validateur de l'étape
    /// </summary>
    public string IdValideur { get; set; }
    
    /// <summary>
    /// Validateur de l'étape
    /// </summary>
    [ForeignKey(nameof(IdValideur))]
    public Utilisateur? Valideur { get; set; }
    
    /// <summary>
    /// Constructeur vide utilisé par l'EF
    /// </summary>
    public EtapeValideurLink() : base(null, null)
    {
    }
    
}
