/*
 * Builds the two projections into ContratSousTraitanceFormModel as expression trees rather than
 * delegates, so a caller can hand them to an IQueryable projection or compile them. Both pair a
 * source with a TdbServiceAgenceEntity whose NameTdb becomes the tableau de bord display name.
 * Each getter returns a new tree on every read.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.Synchronisation.Abstractions.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public static class ContratSousTraitanceMapper
{
    public static Expression<Func<Entities.ContratSousTraitance, TdbServiceAgenceEntity, ContratSousTraitanceFormModel>> MapperCST
    {
        get
        {
            return (cst, tdbServiceAgence) => new ContratSousTraitanceFormModel(cst, cst.Createur, cst.Etablissement, cst.Etablissement.FormeSociale, cst.Postes, tdbServiceAgence.NameTdb);
        }
    }

    /// <summary>
    /// Reaches the contract through workflow.ContratSousTraitance and takes the steps from the
    /// workflow itself, so both navigations must be available.
    /// </summary>
    public static Expression<Func<WorkflowContratDeSousTraitance, TdbServiceAgenceEntity, ContratSousTraitanceFormModel>> MapperWorkflow
    {
        get
        {
            return (workflow, tdbServiceAgence) => new ContratSousTraitanceFormModel
                (
                    workflow,
                    workflow.Etapes,
                    workflow.ContratSousTraitance,
                    workflow.ContratSousTraitance.Createur,
                    workflow.ContratSousTraitance.Etablissement,
                    workflow.ContratSousTraitance.Etablissement.FormeSociale,
                    workflow.ContratSousTraitance.Postes,
                    tdbServiceAgence.NameTdb
                );
        }
    }
}
