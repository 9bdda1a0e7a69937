/*
 * Flattens an Etablissement and its optional SousFamille chain into display strings and flags.
 * Group leads built without a group code keep only the group name and shared fields. Other rows
 * also get identifiers and send state, plus creation permissions when open.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;
using Newtonsoft.Json;
using System;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;

public class FournisseurViewModel
{
    public FournisseurViewModel()
    {
    }

    public FournisseurViewModel(Etablissement etablissement, bool hasCodeGroupe)
    {
        Id = etablissement.Id;
        IdAgence = etablissement.Agence;
        // A null SousFamille leaves Famille, SousFamille and Type null; otherwise each value is
        // read through Famille and TypeFournisseur.
        Famille = etablissement.SousFamille?.Famille.GetDisplayName();
        Groupe = etablissement.CodeGroupe;
        IsGroupLead = etablissement.IsGroupLead;
        SousFamille = etablissement.SousFamille?.GetDisplayName();
        Type = etablissement.SousFamille?.Famille.TypeFournisseur.GetDisplayName();
        CommandeMultiples = etablissement.SousFamille?.Famille.TypeFournisseur.CmdMultiple ?? false;
        Statut = etablissement.Statut;
        // A missing SousFamille counts as empty, just like a deleted one.
        IsEmptySousFamille = etablissement.SousFamille?.Deleted ?? true;
        DocumentState = etablissement.DocumentState;
        // The group name is only a default; the branch below replaces it with the establishment's
        // own Nom.
        RaisonSociale = etablissement.NomGroupe;
        // Example: a group lead with hasCodeGroupe false skips this branch. It keeps NomGroupe,
        // and its identifiers, send state and permissions stay null or false.
        if (!IsGroupLead || hasCodeGroupe)
        {
            RaisonSociale = etablissement.Nom;
            Siren = etablissement.Siren;
            NumOperis = etablissement.NumOperis;
            NumEproc = etablissement.NumEproc;
            EtatEnvoiDocument = etablissement.EtatEnvoiDocument;
            // Any Statut other than Ouvert leaves both permissions false.
            if (etablissement.Statut == EStatutEtablissement.Ouvert)
            {
                CanCreatePVR = etablissement.CanCreatePVR;
                CanCreateCST = !string.IsNullOrWhiteSpace(etablissement.Agence) && etablissement.CanCreateCST;
            }
        }
    }

    public string Id { get; set; }
    public string Type { get; set; }
    public string Famille { get; set; }
    public string SousFamille { get; set; }
    public string Groupe { get; set; }
    public bool IsGroupLead { get; set; }
    public string RaisonSociale { get; set; }
    public string Siren { get; set; }
    public EStatutEtablissement Statut { get; set; }
    public EDocumentState DocumentState { get; set; }
    public bool CommandeMultiples { get; set; }
    public bool IsEmptySousFamille { get; set; }
    public string NumOperis { get; set; }
    public string NumEproc { get; set; }
    public bool CanCreatePVR { get; set; }
    public bool CanCreateCST { get; set; }
    public string IdAgence { get; set; }
    public EtatEnvoiDocumentViewModel EtatEnvoiDocument { get; set; }
}
