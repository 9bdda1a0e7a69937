/*
 * Turns a subcontracting contract entity and its related records (establishment, order, workflows,
 * amendments and linked PVs) into a flat, display-ready model. The mapping constructor copies and
 * formats fields first. It then derives reception status and the amendment and PVR permissions
 * from values already set on the instance. So the order of assignments matters: SetCanCreatePVR
 * reads StatutReception, Statut and DocumentContratId. SetInfoPVRCommande appends to the list that
 * the property initialiser creates.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class ContratSousTraitanceViewModel
{
    public string Id { get; set; }
    public string Numero { get; set; }
    public string NumAvenant { get; set; }
    public string IdGroupAvenant { get; set; }
    public string DocumentContratId { get; set; }
    public string Demandeur { get; set; }
    public string DemandeurId { get; set; }
    public double Montant { get; set; }
    public string RaisonSociale { get; set; }
    public string Siret { get; set; }
    public string Operis { get; set; }
    public string CodeSite { get; set; }
    public string NumAffaire { get; set; }
    public string DateGeneration { get; set; }
    public string Commande { get; set; }
    public string IdAgence { get; set; }
    public EStatutContratSousTraitance Statut { get; set; }
    public string MessageRefus { get; set; }
    public bool CommandeMultiples { get; set; }
    public EStatutReceptionCST StatutReception { get; set; }
    public bool CanCreateAvenant { get; set; }

    public bool CanCreatePVR { get; set; }
    
    public string EtablissementSecondaireId { get; set; }
    
    public double? MontantTotalCommande { get; set; }

    public bool SoldeManuel { get; set; }

    public List<InfoPVRCommande> InfoPVRCommandes { get; set; } = new List<InfoPVRCommande>();

    public ContratSousTraitanceViewModel()
    {
    }

    public ContratSousTraitanceViewModel(Entities.ContratSousTraitance contratSousTraitance)
    {
        Id = contratSousTraitance.Id;
        IdAgence = contratSousTraitance.AgenceEntite;
        // The number joins a fixed prefix, the billing BU number and the contract number; for
        // example, BU "75" and number 12 give "CST-75-12".
        Numero = $"CST-{contratSousTraitance.NumeroBuAdresseDeFacturation}-{contratSousTraitance.Numero}";
        // An amendment number of zero means there is no amendment, so it is shown as an empty
        // string rather than "0".
        NumAvenant = contratSousTraitance.NumeroAvenant != 0 ? $"{contratSousTraitance.NumeroAvenant}" : "";
        IdGroupAvenant = contratSousTraitance.IdGroupAvenant;
        DocumentContratId = contratSousTraitance.IdContrat;
        Demandeur = contratSousTraitance.Createur?.DisplayName;
        DemandeurId = contratSousTraitance.CreateurId;
        // Null line totals count as zero; for example, totals of 100, null and 50 give 150.
        Montant = contratSousTraitance.Postes.Sum(c => c.Total ?? 0);
        RaisonSociale = contratSousTraitance.Etablissement.DisplayName;
        Siret = contratSousTraitance.Etablissement.Siret;
        Operis = contratSousTraitance.Etablissement.NumOperis;
        Commande = contratSousTraitance.NumeroDeCommande;
        CodeSite = contratSousTraitance.CodeSite;
        NumAffaire = contratSousTraitance.NumAffaire;
        DateGeneration = contratSousTraitance.Contrat?.Creation.ToString("dd/MM/yyyy");
        Statut = contratSousTraitance.Statut;
        // The comment of the latest workflow entry by Creation is used; the result is empty when
        // there are no workflows or that comment is null.
        MessageRefus = contratSousTraitance.Workflows.MaxBy(e => e.Creation)?.Commentaire ?? "";
        CommandeMultiples = contratSousTraitance.Etablissement.SousFamille.Famille.TypeFournisseur.CmdMultiple;
        // With no order, this defaults to true, which forces StatutReception to Complet and blocks
        // PVR creation.
        SoldeManuel = contratSousTraitance.Commande?.SoldeManuel ?? true;
        StatutReception = SoldeManuel
            ? EStatutReceptionCST.Complet
            : contratSousTraitance.StatutReception;
        // An amendment is allowed only on a validated contract with no enabled, undeleted
        // amendment. This check reads the entity's own reception status, not the Complet value
        // that SoldeManuel may force.
        CanCreateAvenant = contratSousTraitance.Statut == EStatutContratSousTraitance.Valide
            && !contratSousTraitance.Avenants.Exists(avenant => avenant.Enabled && !avenant.Deleted)
            && contratSousTraitance.StatutReception != EStatutReceptionCST.Complet;
        
        EtablissementSecondaireId = contratSousTraitance.IdEtablissementSecondaire;

        SetCanCreatePVR(contratSousTraitance);
        SetInfoPVRCommande(contratSousTraitance);
        MontantTotalCommande = contratSousTraitance.Commande?.MontantTotal;
    }

    /// <summary>
    /// This must run after StatutReception, Statut and DocumentContratId are assigned in the
    /// constructor.
    /// </summary>
    private void SetCanCreatePVR(Entities.ContratSousTraitance contratSousTraitance)
    {
        var isValide = StatutReception == EStatutReceptionCST.Complet;
        var canCreate = contratSousTraitance.EtablissementSecondaire?.CanCreatePVR ?? false;
        var etablissementIsFermer = contratSousTraitance.Etablissement.Statut != EStatutEtablissement.Ouvert;
        var isArchive = Statut == EStatutContratSousTraitance.Archive;
        var soldeManuel = contratSousTraitance.Commande?.SoldeManuel ?? true;
        var sansDocumentContrat = string.IsNullOrEmpty(DocumentContratId);

        // Any blocking condition wins. Only when none applies does the secondary establishment's
        // flag decide, and a missing secondary establishment gives false.
        if (sansDocumentContrat || etablissementIsFermer || isValide || isArchive || soldeManuel)
        {
            CanCreatePVR = false;
            return;
        }

        CanCreatePVR = canCreate;
    }

    private void SetInfoPVRCommande(Entities.ContratSousTraitance contratSousTraitance)
    {
        var links = contratSousTraitance.Commande?.PvRecetteCommandeLinks;

        // With no order or no links, the list stays empty, never null.
        if (links == null)
            return;

        foreach (var link in links.OrderBy(l => l.Creation))
        {
           InfoPVRCommandes.Add(new InfoPVRCommande()
           {
               Montant = link.Montant,
               Nom = link.PvRecette.FormatedNumero,
           });
        }
    }
}

/// <summary>
/// Holds the formatted number and amount of one PV linked to the order.
/// </summary>
public class InfoPVRCommande
{
        public string Nom { get; set; }
        public double Montant { get; set; }
}
