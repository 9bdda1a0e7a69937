/*
 * Records that one establishment may use a given client's contract template, as three nullable
 * ids, each paired with its navigation property.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities;

// Contrat client (modèle) autorisé pour un fournisseur
public class FournisseurClientModelContratLink : Entity
{
    public string? IdEtablissement { get; set; }
    [ForeignKey(nameof(IdEtablissement))]
    public Etablissement? Etablissement { get; set; }
    public string? IdClient { get; set; }
    [ForeignKey(nameof(IdClient))]
    public Client? Client { get; set; }
    public string? IdModelContrat { get; set; }
    [ForeignKey(nameof(IdModelContrat))]
    public ModelContratCST? ModelContrat { get; set; }
}
