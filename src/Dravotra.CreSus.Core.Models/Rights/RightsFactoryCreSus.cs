/*
 * Maps each role type to the fixed set of Right objects that role is granted over one resource.
 * The class implements IRightsFactory once per role type, each through an explicit interface
 * method, so a caller reaches a role's list only through a reference typed as that role's
 * IRightsFactory interface. Every method builds a new array on each call and passes the same
 * resourceValueIdentity to every Right constructor. The class keeps no fields, so calls may come
 * in any order and from any thread. Nothing is awaited, so each method runs synchronously and
 * returns an already completed task.
 */
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Humbaba.Authorization;
using Humbaba.Authorization.Services;
using System.Threading.Tasks;
using Dravotra.CreSus.Core.Models.Rights;
using Dravotra.Utilisateurs.Models.Roles.Portail;

namespace Dravotra.CreSus.Core.Models.Rights
{
    /// <summary>
    /// Fabrique des droits de cresus
    /// </summary>
    public class RightsFactoryCreSus :
                IRightsFactory<RPasAccesCreSus>,
                IRightsFactory<RLecteurCreSus>,
                IRightsFactory<RDemandeurCreSus>,
                IRightsFactory<RApprovisionneurCreSus>,
                IRightsFactory<RManagerCreSus>,
                IRightsFactory<RAdministrateurAgenceCreSus>,
                IRightsFactory<RAcheteurLocalCreSus>,
                IRightsFactory<RAcheteurPlaqueCreSus>,
                IRightsFactory<RAdministrateurCreSusCreSus>,
                IRightsFactory<RSuperviseurPortail>,
                IRightsFactory<RGestionnairePortail>,
                IRightsFactory<REvrivoPortail>

    {
        /// <summary>
        /// Retourne la liste des droits selon l'item demandé
        /// </summary>
        async Task<Right[]> IRightsFactory<RPasAccesCreSus>.GetRights(string resourceValueIdentity)
        {
            // Returns an empty array rather than null, so a caller that enumerates the result
            // simply finds no rights for RPasAccesCreSus. This is the only method that ignores
            // resourceValueIdentity.
            return new Right[]
            {
            };
        }

        /// <summary>
        /// Handles RDemandeurCreSus. It holds AccesWorkflow and WorkflowData but no
        /// IgnoreSeuilWorkflow and none of the Validation_ workflow rights that several other roles
        /// hold. A new role needs both its IRightsFactory interface in the class header and a
        /// matching explicit method. Without the method the class will not compile, and without the
        /// interface the method has nothing to implement.
        /// </summary>
        async Task<Right[]> IRightsFactory<RDemandeurCreSus>.GetRights(string resourceValueIdentity)
        {
            // Holds 17 rights. Compared with RLecteurCreSus, this list adds AccesWorkflow,
            // WorkflowData, AjoutPvRecette, DemandeEnvoiPvRecette and the Ajout, Edition,
            // GetDocument and AddDocument ContratSousTraitance rights. It lacks ExportGLXPvRecette
            // and AccesIndicateur, so neither of the two lists contains the other.
            // resourceValueIdentity is passed to each constructor as it is, with no null or empty
            // check here.
            return new Right[]
            {
                new AccesFournisseur(resourceValueIdentity),
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AccesActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles RLecteurCreSus. Every entry has an Acces, Data, Check or Export name: the list
        /// has no Ajout, Edition, Delete, Validation or workflow right.
        /// </summary>
        async Task<Right[]> IRightsFactory<RLecteurCreSus>.GetRights(string resourceValueIdentity)
        {
            // Holds 11 rights. Each method returns its own literal array, so changing this list
            // affects only this role. A right meant for several roles must be added to each of
            // their lists separately.
            return new Right[]
            {
                new AccesFournisseur(resourceValueIdentity),
                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new AccesActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),
                new AccesIndicateur(resourceValueIdentity)
            };

        }

        /// <summary>
        /// Handles RManagerCreSus. This is the only list with EditionRefuseFournisseur and
        /// EditionFermeFournisseur. It has AjoutFournisseur and UpdateFournisseur but not
        /// EditionFournisseur, EditionEtablissement, EditionGroupeFournisseur or DeleteFournisseur.
        /// </summary>
        async Task<Right[]> IRightsFactory<RManagerCreSus>.GetRights(string resourceValueIdentity)
        {
            // The workflow rights pair IgnoreSeuilWorkflow with
            // Validation_1_ContratSousTraitanceWorkflow, which RAdministrateurAgenceCreSus also
            // holds. The two acheteur roles, RApprovisionneurCreSus and
            // RAdministrateurCreSusCreSus get Validation_2_ContratSousTraitanceWorkflow instead.
            // For deletions, only DeleteDraftContratContratSousTraitance is present: there is no
            // DeletePvRecette or DeleteActiveContratContratSousTraitance.
            return new Right[]
            {
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new IgnoreSeuilWorkflow(resourceValueIdentity),
                new Validation_1_ContratSousTraitanceWorkflow(resourceValueIdentity),
                new AccesIndicateur(resourceValueIdentity),
                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionRefuseFournisseur(resourceValueIdentity),
                new EditionFermeFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),
                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles RApprovisionneurCreSus. This is the only role that holds Validation_ workflow
        /// rights without IgnoreSeuilWorkflow. It also has no alert rights and no GetUsers.
        /// </summary>
        async Task<Right[]> IRightsFactory<RApprovisionneurCreSus>.GetRights(string resourceValueIdentity)
        {
            // The supplier section includes DeleteFournisseur, which both acheteur roles lack. The
            // ContratSousTraitance section is the eleven-right set that the acheteur roles and
            // RAdministrateurCreSusCreSus also hold, including EditNumCommande, DeleteActive,
            // DeleteDraft, Telecharger and SoldeManuel. IgnoreLimitTableauDeBord comes with it.
            return new Right[]
            {
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new Validation_1_DocumentWorkflow(resourceValueIdentity),
                new Validation_2_ContratSousTraitanceWorkflow(resourceValueIdentity),

                new AccesIndicateur(resourceValueIdentity),

                new AccesPvRecette(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new DeletePvRecette(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new EditionFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionEtablissement(resourceValueIdentity),
                new EditionGroupeFournisseur(resourceValueIdentity),
                new DeleteFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),

                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new GetModeleClient(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new EditNumCommandeContratSousTraitance(resourceValueIdentity),
                new DeleteActiveContratContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity),
                new TelechargerContratSousTraitance(resourceValueIdentity),
                new SoldeManuelContratSousTraitance(resourceValueIdentity),
                new IgnoreLimitTableauDeBord(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles RAcheteurLocalCreSus. Its validations are Validation_1_DocumentWorkflow,
        /// Validation_2_ContratSousTraitanceWorkflow and Validation_1_FournisseurWorkflow. It also
        /// holds AccesAlerte, EditionAlerte, GetUsers and DeleteAlerte.
        /// </summary>
        async Task<Right[]> IRightsFactory<RAcheteurLocalCreSus>.GetRights(string resourceValueIdentity)
        {
            // This list differs from RAcheteurPlaqueCreSus only in a few places. It has
            // Validation_1_FournisseurWorkflow where that role has
            // Validation_2_FournisseurWorkflow, and it includes GetModeleClient. It lacks
            // EditionStatutFournisseur, ExportFournisseur and the seven GestionModelContratCST and
            // GestionContratsFournisseurs rights.
            return new Right[]
            {
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new IgnoreSeuilWorkflow(resourceValueIdentity),
                new Validation_1_DocumentWorkflow(resourceValueIdentity),
                new Validation_2_ContratSousTraitanceWorkflow(resourceValueIdentity),
                new Validation_1_FournisseurWorkflow(resourceValueIdentity),
                new AccesAlerte(resourceValueIdentity),
                new EditionAlerte(resourceValueIdentity),
                new GetUsers(resourceValueIdentity),
                new DeleteAlerte(resourceValueIdentity),

                new AccesIndicateur(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new EditionEtablissement(resourceValueIdentity),
                new EditionGroupeFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),

                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new DeletePvRecette(resourceValueIdentity),

                // Autres
                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new GetModeleClient(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new EditNumCommandeContratSousTraitance(resourceValueIdentity),
                new DeleteActiveContratContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity),
                new TelechargerContratSousTraitance(resourceValueIdentity),
                new SoldeManuelContratSousTraitance(resourceValueIdentity),
                new IgnoreLimitTableauDeBord(resourceValueIdentity)
            };
        }


        /// <summary>
        /// Handles RAcheteurPlaqueCreSus. Together with RAdministrateurCreSusCreSus, it is the only
        /// role holding EditionStatutFournisseur, ExportFournisseur and the GestionModelContratCST
        /// and GestionContratsFournisseurs rights.
        /// </summary>
        async Task<Right[]> IRightsFactory<RAcheteurPlaqueCreSus>.GetRights(string resourceValueIdentity)
        {
            // Every right in this list also appears in the RAdministrateurCreSusCreSus list. That
            // list adds 13 more: the three GestionRole rights, the two GestionDocument rights,
            // EditionAnyAlerte, DeleteAnyAlerte, DeleteFournisseur, the four Client rights
            // (AccesClient, SetActiveClient, EditContratsClient, GetModeleClient) and
            // AccesParametrage.
            return new Right[]
            {
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new IgnoreSeuilWorkflow(resourceValueIdentity),
                new Validation_1_DocumentWorkflow(resourceValueIdentity),
                new Validation_2_ContratSousTraitanceWorkflow(resourceValueIdentity),
                new Validation_2_FournisseurWorkflow(resourceValueIdentity),
                new AccesAlerte(resourceValueIdentity),
                new EditionAlerte(resourceValueIdentity),
                new GetUsers(resourceValueIdentity),
                new DeleteAlerte(resourceValueIdentity),

                new AccesIndicateur(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new EditionFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new EditionEtablissement(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionStatutFournisseur(resourceValueIdentity),
                new EditionGroupeFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),
                new ExportFournisseur(resourceValueIdentity),

                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new DeletePvRecette(resourceValueIdentity),

                // Autres
                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new EditNumCommandeContratSousTraitance(resourceValueIdentity),
                new DeleteActiveContratContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity),
                new TelechargerContratSousTraitance(resourceValueIdentity),
                new SoldeManuelContratSousTraitance(resourceValueIdentity),
                new IgnoreLimitTableauDeBord(resourceValueIdentity),
                new AccesGestionModelContratCST(resourceValueIdentity),
                new GetModelsGestionModelContratCST(resourceValueIdentity),
                new EditionGestionModelContratCST(resourceValueIdentity),
                new DeleteGestionModelContratCST(resourceValueIdentity),
                new AccesGestionContratsFournisseurs(resourceValueIdentity),
                new GetModelsGestionContratsFournisseurs(resourceValueIdentity),
                new EditionGestionContratsFournisseurs(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles RAdministrateurAgenceCreSus. It gets AccesGestionRole and EditionGestionRole but
        /// not EditionAdminGestionRole, the same role rights as RGestionnairePortail.
        /// </summary>
        async Task<Right[]> IRightsFactory<RAdministrateurAgenceCreSus>.GetRights(string resourceValueIdentity)
        {
            // All three of its workflow validations are Validation_1_ variants, for document,
            // ContratSousTraitance and fournisseur; no other role has all three. Its
            // ContratSousTraitance section leaves out EditNumCommandeContratSousTraitance and
            // SoldeManuelContratSousTraitance from the eleven-right set, but keeps both
            // DeleteActive and DeleteDraft.
            return new Right[]
            {
                new AccesGestionRole(resourceValueIdentity),
                new EditionGestionRole(resourceValueIdentity),
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new IgnoreSeuilWorkflow(resourceValueIdentity),
                new Validation_1_DocumentWorkflow(resourceValueIdentity),
                new Validation_1_ContratSousTraitanceWorkflow(resourceValueIdentity),
                new Validation_1_FournisseurWorkflow(resourceValueIdentity),
                new AccesAlerte(resourceValueIdentity),
                new EditionAlerte(resourceValueIdentity),
                new GetUsers(resourceValueIdentity),
                new DeleteAlerte(resourceValueIdentity),

                new AccesIndicateur(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new EditionFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new EditionEtablissement(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionGroupeFournisseur(resourceValueIdentity),
                new DeleteFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),

                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new DeletePvRecette(resourceValueIdentity),

                // Autres
                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new GetModeleClient(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new DeleteActiveContratContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity),
                new TelechargerContratSousTraitance(resourceValueIdentity),
                new IgnoreLimitTableauDeBord(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles RAdministrateurCreSusCreSus and builds the longest list, 65 rights. It is the
        /// only role with EditionAnyAlerte, DeleteAnyAlerte, AccesGestionDocument,
        /// EditionGestionDocument, AccesClient, SetActiveClient, EditContratsClient and
        /// AccesParametrage.
        /// </summary>
        async Task<Right[]> IRightsFactory<RAdministrateurCreSusCreSus>.GetRights(string resourceValueIdentity)
        {
            // This list is not a superset of every other role. It lacks
            // Validation_1_ContratSousTraitanceWorkflow, Validation_1_FournisseurWorkflow,
            // EditionRefuseFournisseur and EditionFermeFournisseur, which other roles hold, so
            // this list alone does not grant them.
            return new Right[]
            {
                new AccesGestionRole(resourceValueIdentity),
                new EditionGestionRole(resourceValueIdentity),
                new EditionAdminGestionRole(resourceValueIdentity),
                new AccesWorkflow(resourceValueIdentity),
                new WorkflowData(resourceValueIdentity),
                new IgnoreSeuilWorkflow(resourceValueIdentity),
                new Validation_1_DocumentWorkflow(resourceValueIdentity),
                new Validation_2_ContratSousTraitanceWorkflow(resourceValueIdentity),
                new Validation_2_FournisseurWorkflow(resourceValueIdentity),
                new AccesGestionDocument(resourceValueIdentity),
                new EditionGestionDocument(resourceValueIdentity),
                new AccesAlerte(resourceValueIdentity),
                new EditionAlerte(resourceValueIdentity),
                new EditionAnyAlerte(resourceValueIdentity),
                new GetUsers(resourceValueIdentity),
                new DeleteAlerte(resourceValueIdentity),
                new DeleteAnyAlerte(resourceValueIdentity),

                new AccesIndicateur(resourceValueIdentity),

                new AccesFournisseur(resourceValueIdentity),
                new EditionFournisseur(resourceValueIdentity),
                new AjoutDocumentFournisseur(resourceValueIdentity),
                new EditionEtablissement(resourceValueIdentity),
                new AjoutFournisseur(resourceValueIdentity),
                new UpdateFournisseur(resourceValueIdentity),
                new EditionStatutFournisseur(resourceValueIdentity),
                new EditionGroupeFournisseur(resourceValueIdentity),
                new DeleteFournisseur(resourceValueIdentity),
                new SendMailDocumentFournisseur(resourceValueIdentity),
                new CheckContratsFournisseur(resourceValueIdentity),
                new ExportFournisseur(resourceValueIdentity),

                new AccesPvRecette(resourceValueIdentity),
                new PvRecetteData(resourceValueIdentity),
                new AccesEditionPvRecette(resourceValueIdentity),
                new DemandeEnvoiPvRecette(resourceValueIdentity),
                new AjoutPvRecette(resourceValueIdentity),
                new ExportGLXPvRecette(resourceValueIdentity),
                new DeletePvRecette(resourceValueIdentity),

                // Autres
                new AccesActiviteSecondaire(resourceValueIdentity),
                new EditionActiviteSecondaire(resourceValueIdentity),
                new DeleteActiviteSecondaire(resourceValueIdentity),
                new AccesArchivage(resourceValueIdentity),
                new AccesClient(resourceValueIdentity),
                new SetActiveClient(resourceValueIdentity),
                new EditContratsClient(resourceValueIdentity),
                new GetModeleClient(resourceValueIdentity),
                new AccesContratSousTraitance(resourceValueIdentity),
                new ContratSousTraitanceData(resourceValueIdentity),
                new AjoutContratSousTraitance(resourceValueIdentity),
                new EditionContratSousTraitance(resourceValueIdentity),
                new GetDocumentContratSousTraitance(resourceValueIdentity),
                new AddDocumentContratSousTraitance(resourceValueIdentity),
                new EditNumCommandeContratSousTraitance(resourceValueIdentity),
                new DeleteActiveContratContratSousTraitance(resourceValueIdentity),
                new DeleteDraftContratContratSousTraitance(resourceValueIdentity),
                new TelechargerContratSousTraitance(resourceValueIdentity),
                new SoldeManuelContratSousTraitance(resourceValueIdentity),
                new IgnoreLimitTableauDeBord(resourceValueIdentity),
                new AccesGestionModelContratCST(resourceValueIdentity),
                new GetModelsGestionModelContratCST(resourceValueIdentity),
                new EditionGestionModelContratCST(resourceValueIdentity),
                new DeleteGestionModelContratCST(resourceValueIdentity),
                new AccesGestionContratsFournisseurs(resourceValueIdentity),
                new GetModelsGestionContratsFournisseurs(resourceValueIdentity),
                new EditionGestionContratsFournisseurs(resourceValueIdentity),
                new AccesParametrage(resourceValueIdentity)


            };
        }

        /// <summary>
        /// Handles RSuperviseurPortail. It gets only role-management rights, the same three in the
        /// same order as REvrivoPortail.
        /// </summary>
        async Task<Right[]> IRightsFactory<RSuperviseurPortail>.GetRights(string resourceValueIdentity)
        {
            // Includes EditionAdminGestionRole, which RGestionnairePortail and
            // RAdministrateurAgenceCreSus lack. It has none of the workflow, supplier, PvRecette
            // or ContratSousTraitance rights.
            return new Right[]
            {
                new AccesGestionRole(resourceValueIdentity),
                new EditionGestionRole(resourceValueIdentity),
                new EditionAdminGestionRole(resourceValueIdentity)
            };

        }

        /// <summary>
        /// Handles RGestionnairePortail. It gets the two role rights that
        /// RAdministrateurAgenceCreSus also holds.
        /// </summary>
        async Task<Right[]> IRightsFactory<RGestionnairePortail>.GetRights(string resourceValueIdentity)
        {
            // Without EditionAdminGestionRole, this is the shortest non-empty list. Adding that
            // right would make it identical to the RSuperviseurPortail and REvrivoPortail lists.
            return new Right[]
            {
                new AccesGestionRole(resourceValueIdentity),
                new EditionGestionRole(resourceValueIdentity)
            };
        }

        /// <summary>
        /// Handles REvrivoPortail. Its rights are the same as RSuperviseurPortail's, so a change
        /// meant for both portal roles has to be made in both methods.
        /// </summary>
        async Task<Right[]> IRightsFactory<REvrivoPortail>.GetRights(string resourceValueIdentity)
        {
            // Holds three role-management rights, including EditionAdminGestionRole, and no other
            // right.
            return new Right[]
            {
                new AccesGestionRole(resourceValueIdentity),
                new EditionGestionRole(resourceValueIdentity),
                new EditionAdminGestionRole(resourceValueIdentity)
            };
        }
    }

}
