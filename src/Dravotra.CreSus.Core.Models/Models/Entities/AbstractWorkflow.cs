using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.CreSus.Core.Models.Models.Api.Workflow;
using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class AbstractWorkflow : AbstractEntityAchat
{
    // Status qui sera défini à la fin d'un cycle de validation
    public EStatutWorkflow Statut { get; set; }

    // Le type de workflow
    public ETypeWorkflow? Type { get; set; }
    
    // Montant en € du contrat qui sera validé
    public double? Montant { get; set; }

    // Code du site
    public string? CodeSite { get; set; }

    // Numéro de l'affaire
    public string? NumAffaire { get; set; }

    // Date du début des travaux
    public DateTime? DateDeTravaux { get; set; }

    // Pour la vue mobile, l'Id du tableau de bord
    public string? TableauDeBordId { get; set; }

    // Id du fournisseur en cas de workflow contrat fournisseur
    public string? FournisseurId { get; set; }

    // Le fournisseur en cas de workflow contrat fournisseur
    [ForeignKey("FournisseurId")]
    public Etablissement? Fournisseur { get; set; }
    
    // Permet aux acteurs de pouvoir commenter la validation ou l'annulation d'un workflow
    public string? Commentaire { get; set; }

    // Date du commentaire
    public DateTime? DateCommentaire { get; set; }

    // Id du rédacteur du commentaire
    public string? RedacteurCommentaireId { get; set; }

    // Id entité du rédacteur du commentaire
    [ForeignKey("RedacteurCommentaireId")]
    public Utilisateur? RedacteurCommentaire { get; set; }

    // Liste des différentes étapes à valider pour approuver le workflow
    [JsonIgnore]
    public virtual List<EtapeWorkflow> Etapes { get; set; }

    // Numéro du workflow
    public int? Numero { get; set; } = 0;

    public AbstractWorkflow() :base(null, null)
    {
    }

    public virtual WorkflowViewModel GetViewModel(string numBu)
    {
        throw new NotSupportedException("Ne doit pas être appelé depuis l'abstract");
    }
}
