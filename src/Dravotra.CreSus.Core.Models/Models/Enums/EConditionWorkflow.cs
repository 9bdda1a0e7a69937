/*
 * Lists the workflow events that raise an alert, each with a Description label and a Detail
 * sentence naming who receives it. The supplier, document and subcontracting-contract entries all
 * follow one pattern. Events waiting for validation go to validators, and validated or refused
 * events go to the requester.
 */
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Evènement d'un workflow qui déclenche une alerte
    public enum EConditionWorkflow
    {
        /// <summary>
        /// Values are numbered implicitly from 0 in declaration order (this one is 0 and
        /// CreationContratSousTraitanceRefuse is 12), so inserting a member renumbers every member
        /// after it.
        /// </summary>
        [Description("Création fournisseur à valider niveau 1")]
        [Detail("Cette alerte est envoyée aux valideurs quand une création de fournisseur attend la validation de niveau 1")]
        CreationFournisseurAValiderN1,
        [Description("Création fournisseur à valider niveau 2")]
        [Detail("Cette alerte est envoyée aux valideurs quand une création de fournisseur attend la validation de niveau 2")]
        CreationFournisseurAValiderN2,
        [Description("Création fournisseur validée niveau 1")]
        [Detail("Cette alerte est envoyée au demandeur quand sa création de fournisseur est validée au niveau 1")]
        CreationFournisseurValideN1,
        [Description("Création fournisseur validée niveau 2")]
        [Detail("Cette alerte est envoyée au demandeur quand sa création de fournisseur est validée au niveau 2")]
        CreationFournisseurValideN2,
        [Description("Création fournisseur refusée")]
        [Detail("Cette alerte est envoyée au demandeur quand sa création de fournisseur est refusée")]
        CreationFournisseurRefuse,
        /// <summary>
        /// Documents have a single validation level, matching the one Document step in
        /// EWorkflowValidation, so there is no N2 pair here.
        /// </summary>
        [Description("Document fournisseur à valider")]
        [Detail("Cette alerte est envoyée aux valideurs quand un document de fournisseur attend la validation")]
        DocumentFournisseurAValiderN1,
        [Description("Document fournisseur validé")]
        [Detail("Cette alerte est envoyée au demandeur quand le document de fournisseur est validé")]
        DocumentFournisseurValideN1,
        [Description("Document fournisseur refusé")]
        [Detail("Cette alerte est envoyée au demandeur quand le document de fournisseur est refusé")]
        DocumentFournisseurRefuse,
        /// <summary>
        /// Contract entries mirror the supplier ones, with two levels to validate, two validated
        /// and one refusal, taking values 8 to 12.
        /// </summary>
        [Description("Contrat de sous-traitance à valider niveau 1")]
        [Detail("Cette alerte est envoyée aux valideurs quand un contrat de sous-traitance attend la validation de niveau 1")]
        CreationContratSousTraitanceAValiderN1,
        [Description("Contrat de sous-traitance à valider niveau 2")]
        [Detail("Cette alerte est envoyée aux valideurs quand un contrat de sous-traitance attend la validation de niveau 2")]
        CreationContratSousTraitanceAValiderN2,
        [Description("Contrat de sous-traitance validé niveau 1")]
        [Detail("Cette alerte est envoyée au demandeur quand son contrat de sous-traitance est validé au niveau 1")]
        CreationContratSousTraitanceValideN1,
        [Description("Contrat de sous-traitance validé niveau 2")]
        [Detail("Cette alerte est envoyée au demandeur quand son contrat de sous-traitance est validé au niveau 2")]
        CreationContratSousTraitanceValideN2,
        [Description("Contrat de sous-traitance refusé")]
        [Detail("Cette alerte est envoyée au demandeur quand son contrat de sous-traitance est refusé")]
        CreationContratSousTraitanceRefuse
    }
}
