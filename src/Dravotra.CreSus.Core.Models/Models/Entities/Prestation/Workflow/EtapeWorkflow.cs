using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Workflow;

/// <summary>
/// Classe conteneur d'étape du workflow (ex pour les demandes : étape n1 et n2)
/// </summary>
public class EtapeWorkflow : AbstractEntityAchat
{
    /// <summary>
    /// Order de l'étape
    /// </summary>
    public int Order { get; set; }
    
    /// <summary>
    /// Type de validation
    /// </summary>
    public EWorkflowValidation Validation { get; set; }
    
    /// <summary>
    /// Statut de l'étape
    /// </summary>
    public EStatutWorkflow Statut { get; set; }

    /// <summary>
    /// Lien vers le workflow
    /// </summary>
    public string IdWorkflow { get; set; }
    
    /// <summary>
    /// Lien vers le workflow 
    /// </summary>
    [ForeignKey(nameof(IdWorkflow))]
    public AbstractWorkflow? Workflow { get; set; }
    
    /// <summary>
    /// Utilisateur ayant validé l'étape
    /// </summary>
    public string IdValidateur { get; set; }
    /// <summary>
    /// Utilisateur ayant validé l'étape
    /// </summary>
    [ForeignKey(nameof(IdValidateur))]
    public Utilisateur Valideur { get; set; }
    
    /// <summary>
    /// Validateur de l'étape
    /// </summary>
    [JsonIgnore]
    public virtual List<EtapeValideurLink> ValideurLinks { get; set; }

    /// <summary>
    /// Constructeur vide utilisé par l'EF
    /// </summary>
    public EtapeWorkflow() : base(null, null)
    {
    }
}
