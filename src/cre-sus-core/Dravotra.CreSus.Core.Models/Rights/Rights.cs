using System;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.Utilisateurs.Models.Rights;
using Humbaba.Authorization;

namespace Dravotra.CreSus.Core.Models.Rights {
    public abstract class AbstractCreSusGlobalRight : Right {
        public override IHumbabaAuthorize Instantiate() {
            return (IHumbabaAuthorize)GetType().GetConstructor(new Type[] { }).Invoke(null);
        }
        public override IHumbabaAuthorize Instantiate(string sourceValueIdentity) {
            return Instantiate();
        }
    }

    public abstract class ValidationEtapeRight: AbstractDravotraRight
    {
        public abstract EWorkflowValidation[] Validations { get; }
        protected ValidationEtapeRight() : base() { }
        protected ValidationEtapeRight(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits accès à la gesiton de rôles 
    /// </summary>
    public class AccesGestionRole : AbstractDravotraRight
    {
        public AccesGestionRole() : base() { }
        public AccesGestionRole(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits ajouter des rôles 
    /// </summary>
    public class EditionGestionRole : AbstractDravotraRight
    {
        public EditionGestionRole() : base() { }
        public EditionGestionRole(string? identityValue = null) : base(identityValue) { }
    }
    /// <summary>
    /// gestion des droits ajouter des rôles Admin 
    /// </summary>
    public class EditionAdminGestionRole : AbstractDravotraRight
    {
        public EditionAdminGestionRole() : base() { }
        public EditionAdminGestionRole(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits application Fournisseur 
    /// </summary>
    public class AccesFournisseur : AbstractCreSusGlobalRight
    {
        public AccesFournisseur() { }
        public AccesFournisseur(string? identityValue = null) { }
    }

    public class EditionFournisseur : AbstractDravotraRight
    {

        public EditionFournisseur() : base() { }
        public EditionFournisseur(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits ajout de document à un fournisseur
    /// </summary>
    public class AjoutDocumentFournisseur : AbstractCreSusGlobalRight
    {
        public AjoutDocumentFournisseur() { }
        public AjoutDocumentFournisseur(string? identityValue = null) { }
    }

    public class UpdateFournisseur : AbstractCreSusGlobalRight {
        public UpdateFournisseur() { }
        public UpdateFournisseur(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits de changement d'état automatique à refusé
    /// </summary>
    public class EditionRefuseFournisseur : AbstractDravotraRight
    {
        public EditionRefuseFournisseur() : base() { }
        public EditionRefuseFournisseur(string? identityValue = null) : base(identityValue) { }
    }
    /// <summary>
    /// gestion des droits de changement d'état automatique à terminé
    /// </summary>
    public class EditionFermeFournisseur : AbstractDravotraRight
    {
        public EditionFermeFournisseur() : base() { }
        public EditionFermeFournisseur(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits de modification des établissement à afecter à un fournisseur
    /// </summary>
    public class EditionEtablissement : AbstractDravotraRight
    {
        public EditionEtablissement() : base() { }
        public EditionEtablissement(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion des droits création de nouveau fournisseur
    /// </summary>
    public class AjoutFournisseur : AbstractCreSusGlobalRight
    {
        public AjoutFournisseur() { }
        public AjoutFournisseur(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits suppression de fournisseur
    /// </summary>
    public class DeleteFournisseur : AbstractCreSusGlobalRight
    {
        public DeleteFournisseur() { }
        public DeleteFournisseur(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits changement de groupe pour les fournisseurs
    /// </summary>
    public class EditionGroupeFournisseur : AbstractCreSusGlobalRight {
        public EditionGroupeFournisseur() { }
        public EditionGroupeFournisseur(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits changement de statuts dans workflow pour le fournisseurs
    /// </summary>
    public class EditionStatutFournisseur : AbstractCreSusGlobalRight {
        public EditionStatutFournisseur() { }
        public EditionStatutFournisseur(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits envoi de mails pour les fournisseurs
    /// </summary>
    public class SendMailDocumentFournisseur : AbstractCreSusGlobalRight {
        public SendMailDocumentFournisseur() { }
        public SendMailDocumentFournisseur(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits vérifications des contrats pour les fournisseurs
    /// </summary>
    public class CheckContratsFournisseur : AbstractCreSusGlobalRight {
        public CheckContratsFournisseur() { }
        public CheckContratsFournisseur(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits exportation des fournisseurs
    /// </summary>
    public class ExportFournisseur : AbstractCreSusGlobalRight {
        public ExportFournisseur() { }
        public ExportFournisseur(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits application pv de recette 
    /// </summary>
    public class AccesPvRecette : AbstractCreSusGlobalRight
    {
        public AccesPvRecette() { }
        public AccesPvRecette(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits PvRecetteData
    /// </summary>
    public class PvRecetteData : AbstractDravotraRight
    {
        public PvRecetteData() : base() { }
        public PvRecetteData(string? identityValue = null) : base(identityValue) { }
    }
    /// <summary>
    /// gestion des droits d'acces à la form d'édition de pv de recette
    /// </summary>
    public class AccesEditionPvRecette : AbstractCreSusGlobalRight {
        public AccesEditionPvRecette() { }
        public AccesEditionPvRecette(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits ajout de pv de recette 
    /// </summary>
    public class AjoutPvRecette : AbstractCreSusGlobalRight {
        public AjoutPvRecette() { }
        public AjoutPvRecette(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits suppresion du pv de recette 
    /// </summary>
    public class DeletePvRecette : AbstractCreSusGlobalRight {
        public DeletePvRecette() { }
        public DeletePvRecette(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits exportation de pv de recette
    /// </summary>
    public class ExportGLXPvRecette : AbstractCreSusGlobalRight 
    { 
        public ExportGLXPvRecette() { }
        public ExportGLXPvRecette(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits envoi du pv de recette 
    /// </summary>
    public class DemandeEnvoiPvRecette : AbstractCreSusGlobalRight 
    { 
        public DemandeEnvoiPvRecette() { }
        public DemandeEnvoiPvRecette(string? identityValue = null) { }
    }



    /// <summary>
    /// gestion des droits Workflow
    /// </summary>
    public class AccesWorkflow : AbstractCreSusGlobalRight
    {
        public AccesWorkflow() { }
        public AccesWorkflow(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits WorkflowData
    /// </summary>
    public class WorkflowData : AbstractDravotraRight
    {
        public WorkflowData() : base() { }
        public WorkflowData(string? identityValue = null) : base(identityValue) { }
    }
    /// <summary>
    /// gestion des droits ignorement des seuil du workflow
    /// </summary>
    public class IgnoreSeuilWorkflow : AbstractCreSusGlobalRight {
        public IgnoreSeuilWorkflow() { }
        public IgnoreSeuilWorkflow(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits étape de validation du document
    /// </summary>
    public class Validation_1_DocumentWorkflow : ValidationEtapeRight
    {
        public Validation_1_DocumentWorkflow() : base() { }
        public Validation_1_DocumentWorkflow(string? identityValue = null) : base(identityValue) { }
        public override EWorkflowValidation[] Validations => [EWorkflowValidation.Document];
    }
    /// <summary>
    /// gestion des droits étape de validation du document du fournisseur au niveau 1
    /// </summary>
    public class Validation_1_FournisseurWorkflow : ValidationEtapeRight
    {
        public Validation_1_FournisseurWorkflow() : base() { }
        public Validation_1_FournisseurWorkflow(string? identityValue = null) : base(identityValue) { }
        public override EWorkflowValidation[] Validations => [EWorkflowValidation.Fournisseur_niveau1];
    }
    /// <summary>
    /// gestion des droits étape de validation du document du fournisseur au niveau 2
    /// </summary>
    public class Validation_2_FournisseurWorkflow : ValidationEtapeRight
    {
        public Validation_2_FournisseurWorkflow() : base() { }
        public Validation_2_FournisseurWorkflow(string? identityValue = null) : base(identityValue) { }
        public override EWorkflowValidation[] Validations => [EWorkflowValidation.Fournisseur_niveau1, EWorkflowValidation.Fournisseur_niveau2];
    }
    /// <summary>
    /// gestion des droits étape de validation du contrats de sous-traitance du fournisseur
    /// </summary>
    public class Validation_1_ContratSousTraitanceWorkflow : ValidationEtapeRight
    {
        public Validation_1_ContratSousTraitanceWorkflow() : base() { }
        public Validation_1_ContratSousTraitanceWorkflow(string? identityValue = null) : base(identityValue) { }
        public override EWorkflowValidation[] Validations => [EWorkflowValidation.ContratSousTraitance_niveau1];
    }
    /// <summary>
    /// gestion des droits étape de validation du contrats de sous-traitance du fournisseur
    /// </summary>
    public class Validation_2_ContratSousTraitanceWorkflow : ValidationEtapeRight
    {
        public Validation_2_ContratSousTraitanceWorkflow() : base() { }
        public Validation_2_ContratSousTraitanceWorkflow(string? identityValue = null) : base(identityValue) { }
        public override EWorkflowValidation[] Validations => [EWorkflowValidation.ContratSousTraitance_niveau1, EWorkflowValidation.ContratSousTraitance_niveau2];
    }

    /// <summary>
    /// gestion des droits accès aux paramétrages
    /// </summary>
    public class AccesParametrage : AbstractCreSusGlobalRight
    {
        public AccesParametrage() { }
        public AccesParametrage(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits accès à la gestion des documents
    /// </summary>
    public class AccesGestionDocument : AbstractCreSusGlobalRight
    {
        public AccesGestionDocument() { }
        public AccesGestionDocument(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits édition à la gestion des documents
    /// </summary>
    public class EditionGestionDocument : AbstractCreSusGlobalRight
    {
        public EditionGestionDocument() { }
        public EditionGestionDocument(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits accès aux alertes
    /// </summary>
    public class AccesAlerte : AbstractCreSusGlobalRight
    {
        public AccesAlerte() { }
        public AccesAlerte(string? identityValue = null) { }
    }
    public class EditionAlerte : AbstractCreSusGlobalRight {
        public EditionAlerte() { }
        public EditionAlerte(string? identityValue = null) { }
    }
    public class EditionAnyAlerte : AbstractCreSusGlobalRight {
        public EditionAnyAlerte() { }
        public EditionAnyAlerte(string? identityValue = null) { }
    }
    public class DeleteAlerte : AbstractCreSusGlobalRight {
        public DeleteAlerte() { }
        public DeleteAlerte(string? identityValue = null) { }
    }
    public class DeleteAnyAlerte : AbstractCreSusGlobalRight {
        public DeleteAnyAlerte() { }
        public DeleteAnyAlerte(string? identityValue = null) { }
    }
    public class GetUsers : AbstractCreSusGlobalRight {
        public GetUsers() { }
        public GetUsers(string? identityValue = null) { }
    }
    public class AccesIndicateur : AbstractCreSusGlobalRight {
        public AccesIndicateur() { }
        public AccesIndicateur(string? identityValue = null) { }
    }

    public class AccesActiviteSecondaire : AbstractCreSusGlobalRight {
        public AccesActiviteSecondaire() { }
        public AccesActiviteSecondaire(string? identityValue = null) { }
    }
    public class EditionActiviteSecondaire : AbstractCreSusGlobalRight {
        public EditionActiviteSecondaire() { }
        public EditionActiviteSecondaire(string? identityValue = null) { }
    }
    public class DeleteActiviteSecondaire : AbstractCreSusGlobalRight {
        public DeleteActiviteSecondaire() { }
        public DeleteActiviteSecondaire(string? identityValue = null) { }
    }
    public class AccesArchivage : AbstractCreSusGlobalRight
    {
        public AccesArchivage() { }
        public AccesArchivage(string? identityValue = null) { }
    }

    public class AccesClient : AbstractCreSusGlobalRight {
        public AccesClient() { }
        public AccesClient(string? identityValue = null) { }
    }
    public class SetActiveClient : AbstractCreSusGlobalRight {
        public SetActiveClient() { }
        public SetActiveClient(string? identityValue = null) { }
    }
    public class EditContratsClient : AbstractCreSusGlobalRight {
        public EditContratsClient() { }
        public EditContratsClient(string? identityValue = null) { }
    }
    public class GetModeleClient : AbstractCreSusGlobalRight {
        public GetModeleClient() { }
        public GetModeleClient(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits application de ContratSousTraitance 
    /// </summary>
    public class AccesContratSousTraitance : AbstractCreSusGlobalRight
    {
        public AccesContratSousTraitance() { }
        public AccesContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits Donnée contratSousTraitance
    /// </summary>
    public class ContratSousTraitanceData : AbstractDravotraRight
    {
        public ContratSousTraitanceData() : base() { }
        public ContratSousTraitanceData(string? identityValue = null) : base(identityValue) { }
    }

    /// <summary>
    /// gestion du droit d'ajout de nouveau Contrat de Sous traitance à partir d'un modele contratSousTraitance
    /// </summary>
    public class AjoutContratSousTraitance : AbstractCreSusGlobalRight
    {
        public AjoutContratSousTraitance() { }
        public AjoutContratSousTraitance(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits modification de contratSousTraitance
    /// </summary>
    public class EditionContratSousTraitance : AbstractDravotraRight
    {
        public EditionContratSousTraitance() : base() { }
        public EditionContratSousTraitance(string? identityValue = null) : base(identityValue) { }
    }
    /// <summary>
    /// gestion du droit d'édition du numero de commande dans le contrat de sous-traitance
    /// </summary>
    public class EditNumCommandeContratSousTraitance : AbstractCreSusGlobalRight
    {
        public EditNumCommandeContratSousTraitance() { }
        public EditNumCommandeContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion du droit d'ajout de document complémentaire dans le contrat de sous-traitance
    /// </summary>
    public class AddDocumentContratSousTraitance : AbstractCreSusGlobalRight
    {
        public AddDocumentContratSousTraitance() { }
        public AddDocumentContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion du droit d'obtention du document d'un contrat
    /// </summary>
    public class GetDocumentContratSousTraitance : AbstractCreSusGlobalRight {
        public GetDocumentContratSousTraitance() { }
        public GetDocumentContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion du droit de supprimer un contrat actif dans le contrat de sous-traitance
    /// </summary>
    public class DeleteActiveContratContratSousTraitance : AbstractCreSusGlobalRight
    {
        public DeleteActiveContratContratSousTraitance() { }
        public DeleteActiveContratContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion du droit de supprimer un brouillon dans le contrat de sous-traitance
    /// </summary>
    public class DeleteDraftContratContratSousTraitance : AbstractCreSusGlobalRight
    {
        public DeleteDraftContratContratSousTraitance() { }
        public DeleteDraftContratContratSousTraitance(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion du droit de télécharger un contrat de sous-traitance
    /// </summary>
    public class TelechargerContratSousTraitance : AbstractCreSusGlobalRight
    {
        public TelechargerContratSousTraitance() { }
        public TelechargerContratSousTraitance(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion du droit de solde manuel d'un contrat
    /// </summary>
    public class SoldeManuelContratSousTraitance : AbstractCreSusGlobalRight
    {
        public SoldeManuelContratSousTraitance() { }
        public SoldeManuelContratSousTraitance(string? identityValue = null) { }
    }


    /// <summary>
    /// gestion du droit d'ignorer les validation d'accès au limite dans le tableau de bord
    /// </summary>
    public class IgnoreLimitTableauDeBord : AbstractCreSusGlobalRight
    {
        public IgnoreLimitTableauDeBord() { }
        public IgnoreLimitTableauDeBord(string? identityValue = null) { }
    }


    /// <summary>
    /// gestion des droits accès à la gestion des ModelContratSousTraitance
    /// </summary>
    public class AccesGestionModelContratCST : AbstractCreSusGlobalRight
    {
        public AccesGestionModelContratCST() { }
        public AccesGestionModelContratCST(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits liste des ModelContratSousTraitance
    /// </summary>
    public class GetModelsGestionModelContratCST : AbstractCreSusGlobalRight {
        public GetModelsGestionModelContratCST() { }
        public GetModelsGestionModelContratCST(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits modification de ModelContratSousTraitance
    /// </summary>
    public class EditionGestionModelContratCST : AbstractCreSusGlobalRight
    {
        public EditionGestionModelContratCST() { }
        public EditionGestionModelContratCST(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits suppression de ModelContratSousTraitance
    /// </summary>
    public class DeleteGestionModelContratCST : AbstractCreSusGlobalRight
    {
        public DeleteGestionModelContratCST() { }
        public DeleteGestionModelContratCST(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits accès aux modéle de contrat fournisseurs adossé à un établissement
    /// </summary>
    public class AccesGestionContratsFournisseurs : AbstractCreSusGlobalRight
    {
        public AccesGestionContratsFournisseurs() { }
        public AccesGestionContratsFournisseurs(string? identityValue = null) { }
    }

    /// <summary>
    /// gestion des droits liste des modéles de contrat fournisseurs
    /// </summary>
    public class GetModelsGestionContratsFournisseurs : AbstractCreSusGlobalRight {
        public GetModelsGestionContratsFournisseurs() { }
        public GetModelsGestionContratsFournisseurs(string? identityValue = null) { }
    }
    /// <summary>
    /// gestion des droits édition des modéle de contrat fournisseurs adossé à un établissement
    /// </summary>
    public class EditionGestionContratsFournisseurs : AbstractCreSusGlobalRight
    {

        public EditionGestionContratsFournisseurs() { }
        public EditionGestionContratsFournisseurs(string? identityValue = null) { }
    }



}
