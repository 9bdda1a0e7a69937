/*
 * Carries a supplier establishment's data for a form, with Required attributes whose French
 * messages name each missing mandatory field. The parameterless constructor leaves every property
 * at its default. The other constructor copies an Etablissement entity, reaching family and
 * supplier type through its SousFamille navigation and flagging pending workflow documents. Siret
 * and the date strings are computed on read, not stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;

public class FournisseurDataFormModel : IValidable
{
    public string Id { get; set; }

    public string IdLocal { get; set; }

    [Required(ErrorMessage = "Raison sociale manquante")]
    public string RaisonSociale { get; set; }

    [Required(ErrorMessage = "Adresse manquante")]
    public string Adresse { get; set; }

    public string Complement { get; set; }

    [Required(ErrorMessage = "Code postal manquant")]
    public string CodePostal { get; set; }

    [Required(ErrorMessage = "Ville manquante")]
    public string Ville { get; set; }

    [Required(ErrorMessage = "Pays manquant")]
    public string Pays { get; set; }

    public string Nic { get; set; }

    /// <summary>
    /// Built on each read by concatenation: Siren "123456789" plus Nic "00012" gives
    /// "12345678900012"; a null Nic yields Siren alone, since C# concatenation treats null as
    /// empty.
    /// </summary>
    public string Siret => Siren + Nic;

    [Required(ErrorMessage = "Siren manquant")]
    public string Siren { get; set; }

    public string ConditionPaiementId { get; set; }

    public string TvaApplicableId { get; set; }

    public string Commentaire { get; set; }

    public string IdFamille { get; set; }

    [Required(ErrorMessage = "Domaine d'activité principal manquant")]
    public string IdSousFamille { get; set; }

    public string IdType { get; set; }

    public EStatutEtablissement Statut { get; set; }

    /// <summary>
    /// In a custom format the "/" is replaced by the current culture's date separator, so the text
    /// depends on the thread culture.
    /// </summary>
    public string DateCreationString => DateCreation.ToString("dd/MM/yyyy");
    public DateTime DateCreation { get; set; }

    public string DateUpdateString => DateUpdate.ToString("dd/MM/yyyy");
    public DateTime DateUpdate { get; set; }

    /// <summary>
    /// A null DateFermeture gives a null string here, not an empty one.
    /// </summary>
    public string DateFermetureString => DateFermeture?.ToString("dd/MM/yyyy");
    public DateTime? DateFermeture { get; set; }

    [Required(ErrorMessage = "Situation manquante")]
    public string SituationId { get; set; }

    public bool IsPrincipal { get; set; }

    public string Agence { get; set; }

    [Required(ErrorMessage = "Forme sociale manquante")]
    public string FormeSocialeId { get; set; }

    public string FormeSocialeString { get; set; }

    /// <summary>
    /// Required on a nullable double only rejects null, so a capital of zero passes validation.
    /// </summary>
    [Required(ErrorMessage = "Capital social manquant")]
    public double? CapitalSocial { get; set; }

    [Required(ErrorMessage = "Localisation RCS manquante")]
    public string LocalisationRCS { get; set; }

    //Identifiant Op.E.R.I.S
    public string NumOperis { get; set; }

    //Identifiant e-proc
    public string NumEproc { get; set; }
    
    public bool HasActiveWorkflowDocument { get; set; }
    
    public bool CreateWorkflow { get; set; }

    public FournisseurDataFormModel() { }

    /// <summary>
    /// Constructeur du modèle en fonction d'un fournsiseur
    /// </summary>
    /// <param name="etablissement"></param>
    public FournisseurDataFormModel(Etablissement etablissement)
    {
        Id = etablissement.Id;
        RaisonSociale = etablissement.Nom;
        Adresse = etablissement.Adresse;
        Complement = etablissement.AdresseComplement;
        CodePostal = etablissement.CodePostal;
        Ville = etablissement.Ville;
        Pays = etablissement.Pays;
        Siren = etablissement.Siren;
        Nic = etablissement.Nic;
        ConditionPaiementId = etablissement.ConditionPaiementId;
        TvaApplicableId = etablissement.TvaApplicableId;
        // Dereferences SousFamille and, two lines below, SousFamille.Famille without a null check,
        // so the entity must arrive with both navigations loaded or the constructor throws
        // NullReferenceException.
        IdFamille = etablissement.SousFamille.FamilleId;
        IdSousFamille = etablissement.SousFamilleId;
        IdType = etablissement.SousFamille.Famille.IdTypeFournisseur;
        Statut = etablissement.Statut;
        Commentaire = etablissement.Commentaire;
        SituationId = etablissement.SituationId;
        IsPrincipal = etablissement.Principal;
        DateCreation = etablissement.Creation;
        DateUpdate = etablissement.Update;
        DateFermeture = etablissement.Cloture;
        Agence = etablissement.Agence;
        FormeSocialeId = etablissement.FormeSocialeId;
        // Falls back to an empty string when no FormeSociale is loaded, unlike the other copied
        // fields, which keep their nulls.
        FormeSocialeString = etablissement.FormeSociale?.Nom ?? "";
        CapitalSocial = etablissement.CapitalSocial;
        LocalisationRCS = etablissement.LocalisationRCS;
        NumOperis = etablissement.NumOperis;
        NumEproc = etablissement.NumEproc;
        // True as soon as one workflow document has status AValider; an empty list gives false,
        // while a null list throws.
        HasActiveWorkflowDocument = etablissement.WorkflowDocuments.Exists(
            w => w.Statut == EStatutWorkflow.AValider);
    }
}
