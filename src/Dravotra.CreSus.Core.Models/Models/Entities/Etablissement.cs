/*
 * Models a supplier establishment: its identity (Siren, Nic, name), group membership, address,
 * legal data, principal activity, payment terms, and a Situation that decides what may be created
 * for it. Several read-only values are computed from stored ones and marked [NotMapped]. The
 * related secondary activities, contacts, documents, contract-template links and document
 * workflows are collections left out of JSON output.
 */
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Etablissement fournisseur ; Nom est sa raison sociale
public class Etablissement : AbstractEntityAchat
{
    /// <summary>
    /// Statut is not initialized, so a new establishment is EnCours, value 0.
    /// </summary>
    public EStatutEtablissement Statut { get; set; }
    /// <summary>
    /// Update is set to the current UTC time when the object is built, and it keeps that value
    /// until something assigns it.
    /// </summary>
    public DateTime Update { get; set; } = DateTime.UtcNow;
    public DateTime? Cloture { get; set; }

    // Siège (principal) ou établissement secondaire d'un même Siren
    public bool Principal { get; set; }
    public string? Siren { get; set; }
    public string? Nic { get; set; }
    [NotMapped]
    public string Siret => Siren + Nic;
    [NotMapped]
    public string DisplayName => $"{Nom} - {Siret}";

    // Groupe de fournisseurs, représenté par son établissement de tête
    public string? CodeGroupe { get; set; }
    public string? NomGroupe { get; set; }
    public bool IsGroupLead { get; set; }

    public string? Adresse { get; set; }
    public string? AdresseComplement { get; set; }
    public string? CodePostal { get; set; }
    public string? Ville { get; set; }
    public string? Pays { get; set; }
    public string? Commentaire { get; set; }

    // Identifiant Op.E.R.I.S et identifiant e-proc
    public string? NumOperis { get; set; }
    public string? NumEproc { get; set; }

    public string? FormeSocialeId { get; set; }
    [ForeignKey(nameof(FormeSocialeId))]
    public FormeSociale? FormeSociale { get; set; }
    public double? CapitalSocial { get; set; }
    public string? LocalisationRCS { get; set; }

    // Domaine d'activité principal
    public string? SousFamilleId { get; set; }
    [ForeignKey(nameof(SousFamilleId))]
    public SousFamille? SousFamille { get; set; }

    public string? ConditionPaiementId { get; set; }
    [ForeignKey(nameof(ConditionPaiementId))]
    public ConditionPaiement? ConditionPaiement { get; set; }
    public string? TvaApplicableId { get; set; }
    [ForeignKey(nameof(TvaApplicableId))]
    public TvaApplicable? TvaApplicable { get; set; }

    // La situation dit si l'on peut créer des PV de recette et des contrats de sous-traitance
    public string? SituationId { get; set; }
    [ForeignKey(nameof(SituationId))]
    public Situation? Situation { get; set; }
    [NotMapped]
    public bool CanCreatePVR => Situation?.CreationPVR ?? false;
    [NotMapped]
    public bool CanCreateCST => Situation?.CreationCST ?? false;

    // Etat des documents de l'établissement
    public EDocumentState DocumentState { get; set; }
    /// <summary>
    /// EtatEnvoiDocument is not stored and starts as a new, empty view model.
    /// </summary>
    [NotMapped]
    public EtatEnvoiDocumentViewModel EtatEnvoiDocument { get; set; } = new();

    [JsonIgnore]
    public virtual List<ActiviteSecondaire> ActiviteSecondaires { get; set; } = new();
    [JsonIgnore]
    public virtual List<ContactEtablissementLink> ContactEtablissementLinks { get; set; } = new();
    [JsonIgnore]
    public virtual List<DocumentEtablissementLink> Documents { get; set; } = new();
    [JsonIgnore]
    public virtual List<FournisseurClientModelContratLink> FournisseurClientModelContratLinks { get; set; } = new();
    [JsonIgnore]
    public virtual List<WorkflowDocument> WorkflowDocuments { get; set; } = new();

    public Etablissement() : base(null, null) { }
}
