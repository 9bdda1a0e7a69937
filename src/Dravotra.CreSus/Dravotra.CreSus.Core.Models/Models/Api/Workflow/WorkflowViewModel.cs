/*
 * Flattens a workflow entity into display strings for the API. The private constructor copies the
 * fields shared by every workflow type, following Fournisseur, then SousFamille, then Famille.
 * Each public overload for a concrete workflow type calls it and then sets TargetId. The steps in
 * Etapes feed three derived values: the validator history, the current validator and the next
 * validation, each taken in Order.
 */
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;
using System.Globalization;
using System.Text;

namespace Dravotra.CreSus.Core.Models.Models.Api.Workflow;

public class WorkflowViewModel
{
    public string Id { get; set; }
    public string TargetId { get; set; }
    public string Type { get; set; }
    public string Famille { get; set; }
    public string SousFamille { get; set; }
    public ETypeWorkflow TypeWorkflow { get; set; }
    public string TypeDemande => TypeWorkflow.GetDescription();
    public string Numero { get; set; }
    public EDocumentState DocumentState { get; set; }
    public string RaisonSociale { get; set; }
    public string Siret { get; set; }
    public string Date { get; set; }
    public EStatutWorkflow Statut { get; set; }
    public string StatutString => Statut.GetDescription();
    public string HistoriqueValideurs { get; set; }
    public string Valideur { get; set; }
    public string Demandeur { get; set; }
    public bool CommentaireEnabled { get; set; }
    public string CommentaireContent { get; set; }
    public DateTime? CommentaireDate { get; set; }
    public string CommentaireCreatorName { get; set; }
    public string NumOperis { get; set; }
    public string MontantTotal { get; set; }
    public string NumAffaire { get; set; }
    public string DateDeTravaux { get; set; }
    public string CodeSite { get; set; }
    public string IdAgence { get; set; }
    public EWorkflowValidation? NextValidation { get; set; }

    public WorkflowViewModel() { }

    #region Constructeur

    /// <summary>
    /// Dereferences Fournisseur with its SousFamille and Famille chain, and Etapes, without null
    /// checks, so the caller must load these before building the view.
    /// </summary>
    private WorkflowViewModel(AbstractWorkflow workflow, string numBu)
    {
        Id = workflow.Id;
        IdAgence = workflow.Agence;
        // A business-unit number "12" and workflow number 345 give "wkf-12-345".
        Numero = $"wkf-{numBu}-{workflow.Numero}";
        Type = workflow.Fournisseur.SousFamille.Famille.TypeFournisseur.Code;
        Famille = workflow.Fournisseur.SousFamille.Famille.Nom;
        SousFamille = workflow.Fournisseur.SousFamille.Nom;
        // A workflow with no type is shown as a supplier workflow.
        TypeWorkflow = workflow.Type ?? ETypeWorkflow.Fournisseur;
        DocumentState = workflow.Fournisseur.DocumentState;
        RaisonSociale = workflow.Fournisseur.Nom;
        Siret = workflow.Fournisseur.Siret;
        Date = workflow.Creation.ToString("dd/MM/yyyy");
        Statut = workflow.Statut;
        HistoriqueValideurs = GetHistorique(workflow);
        Valideur = GetValideur(workflow);
        Demandeur = workflow.Createur?.DisplayName ?? "";
        CommentaireContent = workflow.Commentaire ?? "";
        CommentaireDate = workflow.DateCommentaire;
        CommentaireCreatorName = workflow.RedacteurCommentaire?.DisplayName ?? "";
        CommentaireEnabled = !string.IsNullOrEmpty(workflow.RedacteurCommentaireId);
        // Filled only for subcontracting contracts, where a missing amount shows as zero. The
        // French-Canadian culture groups digits with a space and uses a decimal comma, so 1234.5
        // gives "1 234,50 €".
        MontantTotal = workflow.Type == ETypeWorkflow.ContratSousTraitance ? workflow.Montant.GetValueOrDefault().ToString("N2", CultureInfo.CreateSpecificCulture("fr-CA")) + " €" : "";
        CodeSite = workflow.Type == ETypeWorkflow.ContratSousTraitance ? workflow.CodeSite : "";
        NumAffaire = workflow.Type == ETypeWorkflow.ContratSousTraitance ? workflow.NumAffaire : "";
        // Empty unless the workflow is a subcontracting contract with a works date set. Otherwise
        // the date is formatted as day/month/year.
        DateDeTravaux = workflow == null || workflow.Type == null || workflow.Type != ETypeWorkflow.ContratSousTraitance || workflow.DateDeTravaux == null ? "" : workflow.DateDeTravaux.Value.ToString("dd/MM/yyyy");
        NumOperis = workflow.Fournisseur.NumOperis;
        // Takes the lowest-Order step still awaiting validation. The value is null when no step is
        // pending.
        NextValidation = workflow.Etapes
            .Where(e => e.Statut == EStatutWorkflow.AValider)
            .OrderBy(e => e.Order)
            .FirstOrDefault()
            ?.Validation;
    }

    #endregion

    #region Constructeur surchargé

    public WorkflowViewModel(WorkflowFournisseur workflow, string numBu) : this((AbstractWorkflow)workflow, numBu)
    {
        TargetId = workflow.TargetId;
    }
    public WorkflowViewModel(WorkflowDocument workflow, string numBu) : this((AbstractWorkflow)workflow, numBu)
    {
        TargetId = workflow.TargetId;
    }

    public WorkflowViewModel(WorkflowContratDeSousTraitance workflow, string numBu) : this((AbstractWorkflow)workflow, numBu)
    {
        TargetId = workflow.TargetId;
    }
    #endregion

    #region Methodes privées

    /// <summary>
    /// Writes one line for each step that is no longer pending, in Order. The level is 1-based, so
    /// Order 0 prints "Responsable niveau 1". A step with no validator leaves the name blank.
    /// </summary>
    private string GetHistorique(AbstractWorkflow workflow)
    {
        StringBuilder sb = new StringBuilder();
        foreach (EtapeWorkflow e in workflow.Etapes.Where(e => e.Statut != EStatutWorkflow.AValider).OrderBy(e => e.Order))
        {
            sb.AppendLine($"Responsable niveau {(e.Order + 1)}: {e.Valideur?.DisplayName}");
        }

        return sb.ToString();
    }

    private static string GetValideur(AbstractWorkflow workflow)
    {
        EtapeWorkflow currentEtape = workflow.Etapes
            .Where(w => w.Statut == EStatutWorkflow.AValider)
            .OrderBy(e => e.Order)
            .FirstOrDefault();

        // Returns an empty string unless both the workflow and at least one of its steps are
        // awaiting validation. Otherwise it returns the display name of the minimum role that the
        // first pending step's validation requires.
        return workflow.Statut != EStatutWorkflow.AValider || currentEtape is null ? "" : currentEtape.Validation.GetMinRoleRequis().DisplayName;
    }

    #endregion
}
