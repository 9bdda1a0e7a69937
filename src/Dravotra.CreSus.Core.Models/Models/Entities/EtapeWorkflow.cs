using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class EtapeWorkflow : AbstractEntityAchat
{
    // ordre pour le tri dans la listes des étapes
    public int Order { get; set; }

    // Statut de la validation
    public EWorkflowValidation Validation { get; set; }

    // Statut global du workflow
    public EStatutWorkflow Statut { get; set; } 

    // Id du workflow auquel est liée l'étape du workflow
    public string? IdWorkflow { get; set; }

    // Colonne liée à la table clé externe
    [ForeignKey("IdWorkflow")]
    public AbstractWorkflow? Workflow { get; set; }

    // Le profil en charge de la validation ou l'annulation du contrat
    public string? IdValidateur { get; set; }

    // Colonne liée à la table clé externe
    [ForeignKey("IdValidateur")]
    public Utilisateur? Valideur { get; set; }

    public EtapeWorkflow() : base(null, null)
    {
    }
}
