/*
 * Holds one subcontracting contract: its numbering and statuses, the supplier establishments,
 * client and contract template, representative, work site, quote, payment terms, linked order,
 * billing address and generated document. Most links are a nullable id string paired with a
 * navigation property joined by [ForeignKey], so either side can be null when the related row is
 * not loaded. Avenants are rows of this same type that point back to their contract through
 * IdParent. The collections of avenants, postes and workflows are left out of JSON output.
 */
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class ContratSousTraitance : AbstractEntityAchat
{
    // Numérotation : CST-{NumeroBu}-{Numero}, les avenants d'un contrat partagent IdGroupAvenant
    public int Numero { get; set; }
    public int NumeroAvenant { get; set; }
    public string? IdGroupAvenant { get; set; }
    public string? NumeroFicheAchat { get; set; }
    /// <summary>
    /// Statut and StatutReception are not initialized, so a new contract starts at value 0 of each
    /// enum: Broullion and Aucune.
    /// </summary>
    public EStatutContratSousTraitance Statut { get; set; }
    public EStatutReceptionCST StatutReception { get; set; }

    // Contrat dont celui-ci est l'avenant
    public string? IdParent { get; set; }
    /// <summary>
    /// [ForeignKey] on a collection names the key on the other side, here each avenant's own
    /// IdParent, so the relation points back into this same type; [JsonIgnore] keeps the avenant
    /// list out of serialized output.
    /// </summary>
    [JsonIgnore]
    [ForeignKey(nameof(IdParent))]
    public virtual List<ContratSousTraitance> Avenants { get; set; } = new();

    // Entité et tableau de bord
    public string? AgenceEntite { get; set; }
    public string? IdTableauDeBord { get; set; }

    // Etablissement mère et établissement contractant
    public string? IdEtablissement { get; set; }
    /// <summary>
    /// Two separate keys point at Etablissement; each navigation names its own key, so the parent
    /// and the contracting establishment are tied to different id properties.
    /// </summary>
    [ForeignKey(nameof(IdEtablissement))]
    public Etablissement? Etablissement { get; set; }
    public string? IdEtablissementSecondaire { get; set; }
    [ForeignKey(nameof(IdEtablissementSecondaire))]
    public Etablissement? EtablissementSecondaire { get; set; }

    // Client
    public string? IdClient { get; set; }
    [ForeignKey(nameof(IdClient))]
    public Client? Client { get; set; }
    /// <summary>
    /// ClientName and ModelContratName are stored beside IdClient and IdModelContrat; nothing in
    /// this class keeps the names in step with the referenced rows.
    /// </summary>
    public string? ClientName { get; set; }
    public string? IdModelContrat { get; set; }
    [ForeignKey(nameof(IdModelContrat))]
    public ModelContratCST? ModelContrat { get; set; }
    public string? ModelContratName { get; set; }
    public string? CommandeClient { get; set; }
    public string? NumAffaire { get; set; }
    public string? IdNaturePrestation { get; set; }
    [ForeignKey(nameof(IdNaturePrestation))]
    public NaturePrestation? NaturePrestation { get; set; }

    // Représentant du fournisseur
    public string? IdRepresentant { get; set; }
    public string? NomRepresentant { get; set; }
    public string? PrenomRepresentant { get; set; }
    public string? PosteRepresentant { get; set; }
    public string? EmailRepresentant { get; set; }
    public string? TelephoneRepresentant { get; set; }

    // Travaux
    public string? NumeroVoieTravaux { get; set; }
    public string? CodePostalAdresseTravaux { get; set; }
    public string? VilleAdresseTravaux { get; set; }
    public DateTime? DateDebut { get; set; }
    public DateTime? DateFin { get; set; }
    public string? CodeSite { get; set; }
    public string? DescriptifTravaux { get; set; }

    // Devis
    public string? IdDocumentDevis { get; set; }
    public string? NomDocumentDevis { get; set; }
    public string? NumeroDevis { get; set; }
    public DateTime? DateEditionDevis { get; set; }

    // Conditions de paiement
    public bool IsPenaliteRetard { get; set; }
    /// <summary>
    /// IsPenaliteRetard is a separate flag; this class does not tie it to IdPenaliteRetard, so
    /// either can be set without the other.
    /// </summary>
    public string? IdPenaliteRetard { get; set; }
    [ForeignKey(nameof(IdPenaliteRetard))]
    public PenaliteDeRetard? PenaliteDeRetard { get; set; }
    public string? IdModeDePaiement { get; set; }
    [ForeignKey(nameof(IdModeDePaiement))]
    public ModeDePaiement? ModeDePaiement { get; set; }
    public string? IdTypeDePaiement { get; set; }
    [ForeignKey(nameof(IdTypeDePaiement))]
    public TypeDePaiement? TypeDePaiement { get; set; }
    public string? IdTvaApplicable { get; set; }
    [ForeignKey(nameof(IdTvaApplicable))]
    public TvaApplicable? TvaApplicable { get; set; }

    // Commande
    public string? NumeroDeCommande { get; set; }
    /// <summary>
    /// TotalCommande is a nullable double, null when no total is stored, and is held next to
    /// IdCommande rather than read from the Commande navigation.
    /// </summary>
    public double? TotalCommande { get; set; }
    public string? IdCommande { get; set; }
    [ForeignKey(nameof(IdCommande))]
    public Commande? Commande { get; set; }

    // Agence et adresse de facturation
    public string? AgenceAdresseDeFacturation { get; set; }
    public string? NumeroBuAdresseDeFacturation { get; set; }
    public string? NomBuAdresseDeFacturation { get; set; }
    public string? IdAdresseDeFacturation { get; set; }
    public string? NomAdresseDeFacturation { get; set; }
    public string? Adresse1AdresseDeFacturation { get; set; }
    public string? Adresse2AdresseDeFacturation { get; set; }
    public string? CodePostalAdresseDeFacturation { get; set; }
    public string? VilleAdresseDeFacturation { get; set; }

    // Document du contrat généré
    public string? IdContrat { get; set; }
    /// <summary>
    /// The generated contract file is a DocumentAchat reached through IdContrat.
    /// </summary>
    [ForeignKey(nameof(IdContrat))]
    public DocumentAchat? Contrat { get; set; }

    [JsonIgnore]
    public virtual List<Poste> Postes { get; set; } = new();
    [JsonIgnore]
    public virtual List<WorkflowContratDeSousTraitance> Workflows { get; set; } = new();

    /// <summary>
    /// Passes null for both arguments of the AbstractEntityAchat constructor, leaving every field
    /// to be set afterwards.
    /// </summary>
    public ContratSousTraitance() : base(null, null) { }
}
