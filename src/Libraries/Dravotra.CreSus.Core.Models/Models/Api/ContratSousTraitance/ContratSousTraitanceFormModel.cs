/*
 * Holds the editable data of a ContratSousTraitance entity and is checked with DataAnnotations
 * attributes. Rules that span several fields are read-only bool? properties marked Required: they
 * return true when the rule holds and null when it fails, so the Required check reports their
 * message. The entity constructor flattens a loaded contract, with its establishment, creator,
 * postes and billing columns, into this model. The workflow constructor chains to it and then adds
 * the workflow steps. Nested classes hold the representative, billing agency, billing address and
 * step data.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Workflow;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Humbaba.Authorization;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class ContratSousTraitanceFormModel : IValidable, IResourceApiData
{
    public string IdParent { get; set; }
    public string Id { get; set; }

    [Required(ErrorMessage = "- Entité")]
    public string IdAgenceEntite { get; set; }

    [Required(ErrorMessage = "- Tableau de bord")]
    public string TableauDeBordId { get; set; }

    /// <summary>
    /// Filled from the display-name argument of the entity constructor, not from the entity itself.
    /// </summary>
    public string TableauDeBordDisplayDisplayName { get; set; }

    /// <summary>
    /// Receives the entity's IdEtablissement, while the required IdEtablissement below receives
    /// IdEtablissementSecondaire. The other Mere fields are read from the entity's loaded
    /// Etablissement.
    /// </summary>
    public string IdEtablissementMere { get; set; }

    public string RaisonSocialeMere { get; set; }

    public string Siren { get; set; }

    public string Siret { get; set; }

    [Required(ErrorMessage = "- Etablissement")]
    public string IdEtablissement { get; set; }

    public string IdCreateur { get; set; }
    public string CreateurDisplayName { get; set; }

    [Required(ErrorMessage = "- Client")]
    public string IdClient { get; set; }

    [Required(ErrorMessage = "- Contrat client")]
    public string IdModelContrat { get; set; }

    [Required(ErrorMessage = "- Commande client")]
    public string CommandeClient { get; set; }

    /// <summary>
    /// The RequiredSubObject attribute sits on this public backing property. Representant below
    /// reads and writes the same instance.
    /// </summary>
    [RequiredSubObject]
    public RepresentantFormModel _representant { get; set; } = new();
    public RepresentantFormModel Representant
    {
        // A null backing value is replaced by a new empty instance and stored, so reading
        // Representant never returns null.
        get { return _representant ??= new RepresentantFormModel(); }
        set { _representant = value; }
    }

    [Required(ErrorMessage = "- N° affaire")]
    public string NumAffaire { get; set; }

    /// <summary>
    /// Returns true when NumAffaire is blank, leaving that case to NumAffaire's own Required
    /// message. Returns null, which fails Required, when the length is not 6: "12345" gives null
    /// and this error, while "123456" gives true.
    /// </summary>
    [Required(ErrorMessage = "- Le n° affaire doit faire 6 caractères")]
    public bool? _controlSizeNumAffaire
    {
        get
        {
            if (string.IsNullOrWhiteSpace(NumAffaire))
            {
                return true;
            }

            if (NumAffaire.Length != 6)
            {
                return null;
            }

            return true;
        }
    }

    [Required(ErrorMessage = "- Nature prestation")]
    public string IdNaturePrestation { get; set; }

    public List<PosteFormModel> Postes { get; set; } = new List<PosteFormModel>();

    /// <summary>
    /// Returns null, which fails Required, when Postes has no element. One or more postes gives
    /// true.
    /// </summary>
    [Required(ErrorMessage = "- Au moins 1 poste doit être présent dans le tableau")]
    public bool? _controlPoste
    {
        get
        {
            if (Postes.Any()) return true;
            else return null;
        }
    }

    [Required(ErrorMessage = "- Adresse travaux")]
    public string NumeroVoieTravaux { get; set; }

    [Required(ErrorMessage = "- Code postal travaux")]
    public string CodePostalAdresseTravaux { get; set; }

    [Required(ErrorMessage = "- Ville travaux")]
    public string VilleAdresseTravaux { get; set; }

    [Required(ErrorMessage = "- Date de début")]
    public DateTime? DateDebut { get; set; }

    [Required(ErrorMessage = "- Date de fin")]
    public DateTime? DateFin { get; set; }

    [Required(ErrorMessage = "- Devis")]
    public string IdDocumentDevis { get; set; }

    public string NomDocumentDevis { get; set; }

    [Required(ErrorMessage = "- Numéro de devis")]
    public string NumeroDevis { get; set; }

    [Required(ErrorMessage = "- Date d'édition du devis")]
    public DateTime? DateEditionDevis { get; set; }

    /// <summary>
    /// Sums each poste's TotalHt on every read. No postes gives 0, and postes of 2 × 10 and 3 × 5
    /// give 35. There is no setter, so the total is never taken from input.
    /// </summary>
    public double? TotalCommande
    {
        get { return Postes.Sum(p => p.TotalHt); }
    }

    [Required(ErrorMessage = "- Code site")]
    public string CodeSite { get; set; }

    [Required(ErrorMessage = "- Descriptif des travaux")]
    public string DescriptifTravaux { get; set; }

    public bool IsPenaliteRetard { get; set; }

    /// <summary>
    /// Passes when IsPenaliteRetard is false or IdPenaliteRetard is filled. A true flag with a
    /// blank id returns null and reports the penalty message.
    /// </summary>
    [Required(ErrorMessage = "- Pénalités de retard")]
    public bool? _controlPenalite
    {
        get
        {
            if (!IsPenaliteRetard || !string.IsNullOrWhiteSpace(IdPenaliteRetard)) return true;
            else return null;
        }
    }

    public string IdPenaliteRetard { get; set; }

    [Required(ErrorMessage = "- Mode de paiement")]
    public string IdModeDePaiement { get; set; }

    [Required(ErrorMessage = "- Type de paiement")]
    public string IdTypeDePaiement { get; set; }

    [Required(ErrorMessage = "- TVA applicable")]
    public string IdTvaApplicable { get; set; }

    public string NumeroDeCommande { get; set; }

    /// <summary>
    /// An empty NumeroDeCommande passes, since the field itself has no Required attribute. A
    /// non-empty value must satisfy FormatHelper.CheckNumeroCommande, or the getter returns null
    /// and this message is reported.
    /// </summary>
    [Required(ErrorMessage = "- Numéro de commande au format TELROLIO requis, respectant les critères ci-dessous :\n* 10 caractère, commencant par C50\n* 25 caractères, commencant par CD ou 0")]
    public bool? _controlSizeNumeroDeCommande
    {
        get
        {
            if (!string.IsNullOrEmpty(NumeroDeCommande) && !FormatHelper.CheckNumeroCommande(NumeroDeCommande))
            {
                //Ne pas mettre de message ici else il apparait en dessous du champs numéro de commande
                return null;
            }
            return true;
        }
    }

    /// <summary>
    /// Same pattern as the representative: the attribute is on the public backing property, and the
    /// wrapper below replaces a null with a new stored instance.
    /// </summary>
    [RequiredSubObject]
    public AgenceFormModel _AgenceFacturation { get; set; } = new AgenceFormModel();
    public AgenceFormModel AgenceFacturation
    {
        get
        {
            // Vérifier si _AgenceFacturation est null avant.
            if (_AgenceFacturation == null)
            {
                // Retourner une nouvelle instance si _AgenceFacturation est null.
                _AgenceFacturation = new AgenceFormModel();
            }
            return _AgenceFacturation;
        }
        set
        {
            _AgenceFacturation = value;
        }
    }

    /// <summary>
    /// The attribute is on the backing property, and AdresseFacturation below replaces a null the
    /// same way.
    /// </summary>
    [RequiredSubObject]
    public AdresseDeFacturationFormModel _adresseFacturation { get; set; } = new AdresseDeFacturationFormModel();
    public AdresseDeFacturationFormModel AdresseFacturation
    {
        get
        {
            // Vérifier si _adresseFacturation est null avant.
            if (_adresseFacturation == null)
            {
                // Retourner une nouvelle instance si _adresseFacturation est null.
                _adresseFacturation = new AdresseDeFacturationFormModel();
            }
            return _adresseFacturation;
        }
        set
        {
            _adresseFacturation = value;
        }
    }

    /// <summary>
    /// Stays null unless the workflow constructor fills it.
    /// </summary>
    public List<Etape> EtapesWorkflow { get; set; }

    public string AdresseMere { get; set; }

    public string ComplementMere { get; set; }

    public string CodePostalMere { get; set; }

    public string VilleMere { get; set; }

    public string PaysMere { get; set; }

    public string FormeSociale { get; set; }

    public double? CapitalSocial { get; set; }

    public string LocalisationRCS { get; set; }

    public string NumeroFicheAchat { get; set; }

    public int Numero { get; set; }

    /// <summary>
    /// A value of 0 marks the base contract, and IsAvenant tests for a value above 0.
    /// </summary>
    public int NumeroAvenant { get; set; }

    public ContratSousTraitanceFormModel()
    {
    }

    /// <summary>
    /// Copies a loaded entity into the form. cst.Etablissement, cst.Createur and cst.Postes are
    /// dereferenced directly, so they must be loaded; Etablissement.FormeSociale is the only
    /// navigation read with a null check. Representative, billing agency and billing address values
    /// come from flat columns of cst.
    /// </summary>
    public ContratSousTraitanceFormModel(Entities.ContratSousTraitance cst, Utilisateur createur, Etablissement etablissement, FormeSociale formeSociale, List<Poste> postes, string tableauDeBordDisplayName)
    {
        Id = cst.Id;
        IdParent = cst.IdParent;
        IdAgenceEntite = cst.AgenceEntite;
        TableauDeBordId = cst.IdTableauDeBord;
        TableauDeBordDisplayDisplayName = tableauDeBordDisplayName;

        //Etablissement
        IdEtablissementMere = cst.IdEtablissement;
        RaisonSocialeMere = cst.Etablissement.Nom;
        AdresseMere = cst.Etablissement.Adresse;
        ComplementMere = cst.Etablissement.AdresseComplement;
        CodePostalMere = cst.Etablissement.CodePostal;
        VilleMere = cst.Etablissement.Ville;
        PaysMere = cst.Etablissement.Pays;
        IdEtablissement = cst.IdEtablissementSecondaire;
        
        Siren = cst.Etablissement.Siren;
        Siret = cst.Etablissement.Siret;

        //Etablissement - suite
        FormeSociale = cst.Etablissement.FormeSociale?.Nom;
        CapitalSocial = cst.Etablissement.CapitalSocial;
        LocalisationRCS = cst.Etablissement.LocalisationRCS;

        //Créateur
        CreateurDisplayName = cst.Createur.DisplayName;
        IdCreateur = cst.CreateurId;
        
        //Client
        IdClient = cst.IdClient;
        
        IdModelContrat = cst.IdModelContrat;
        CommandeClient = cst.CommandeClient;
        NumAffaire = cst.NumAffaire;
        IdNaturePrestation = cst.IdNaturePrestation;

        //Représentant
        Representant = new RepresentantFormModel()
        {
            Id = cst.IdRepresentant,
            Nom = cst.NomRepresentant,
            Prenom = cst.PrenomRepresentant,
            Poste = cst.PosteRepresentant,
            Email = cst.EmailRepresentant,
            Telephone = cst.TelephoneRepresentant,
        };

        NumeroVoieTravaux = cst.NumeroVoieTravaux;
        VilleAdresseTravaux = cst.VilleAdresseTravaux;
        CodePostalAdresseTravaux = cst.CodePostalAdresseTravaux;
        DateDebut = cst.DateDebut;
        DateFin = cst.DateFin;

        //Devis
        IdDocumentDevis = cst.IdDocumentDevis;
        NomDocumentDevis = cst.NomDocumentDevis;
        NumeroDevis = cst.NumeroDevis;
        // A missing edit date falls back to the current UTC date at midnight.
        DateEditionDevis = cst.DateEditionDevis ?? DateTime.UtcNow.Date;
        
        //Descriptif
        CodeSite = cst.CodeSite;
        DescriptifTravaux = cst.DescriptifTravaux;

        //Conditions de paiements
        IsPenaliteRetard = cst.IsPenaliteRetard;
        IdPenaliteRetard = cst.IdPenaliteRetard;
        IdModeDePaiement = cst.IdModeDePaiement;
        IdTypeDePaiement = cst.IdTypeDePaiement;
        IdTvaApplicable = cst.IdTvaApplicable;

        NumeroDeCommande = cst.NumeroDeCommande;

        // The billing agency takes only its id, BU number and BU name from the entity.
        AgenceFacturation = new AgenceFormModel()
        {
            Id = cst.AgenceAdresseDeFacturation,
            NumBu = cst.NumeroBuAdresseDeFacturation,
            NomBu = cst.NomBuAdresseDeFacturation,
        };

        AdresseFacturation = new AdresseDeFacturationFormModel()
        {
            Id = cst.IdAdresseDeFacturation,
            Nom = cst.NomAdresseDeFacturation,
            Adresse1 = cst.Adresse1AdresseDeFacturation,
            Adresse2 = cst.Adresse2AdresseDeFacturation,
            CodePostal = cst.CodePostalAdresseDeFacturation,
            Ville = cst.VilleAdresseDeFacturation,
        };

        // Each entity poste becomes a PosteFormModel, replacing the default empty list.
        Postes = cst.Postes.Select(p => new PosteFormModel(p)).ToList();
        NumeroFicheAchat = cst.NumeroFicheAchat;
        Numero = cst.Numero;
        NumeroAvenant = cst.NumeroAvenant;
    }

    /// <summary>
    /// Builds the entity part through the first constructor, then adds one Etape per step of
    /// workflow.Etapes, which must be loaded.
    /// </summary>
    public ContratSousTraitanceFormModel(WorkflowContratDeSousTraitance workflow, List<EtapeWorkflow> etapes, Entities.ContratSousTraitance cst, Utilisateur createur, Etablissement etablissement, FormeSociale formeSociale, List<Poste> postes, string tableauDeBordDisplayName) : this(cst, createur, etablissement, formeSociale, postes, tableauDeBordDisplayName)
    {
        EtapesWorkflow = workflow.Etapes.Select(e => new Etape(e)).ToList();
    }

    /// <summary>
    /// True for any NumeroAvenant above 0, such as 1 or 2. Zero or a negative value gives false.
    /// </summary>
    public bool IsAvenant()
    {
        return this.NumeroAvenant > 0;
    }

    /// <summary>
    /// Exposes IdAgenceEntite as the only identifier for IResourceApiData, building a new array on
    /// each read.
    /// </summary>
    public string[] IResourceIdentifiers => new string[] { IdAgenceEntite };

    /// <summary>
    /// Nom, NumBu and NomBu are Required, and the other fields have no validation.
    /// AdresseDeFacturation stays null unless it is set.
    /// </summary>
    public class AgenceFormModel : IValidable
    {
        public string Id { get; set; }

        [Required(ErrorMessage = "- BU facturation")]
        public string Nom { get; set; }

        [Required(ErrorMessage = "- Numéro BU ")]
        public string NumBu { get; set; }

        [Required(ErrorMessage = "- Nom BU")]
        public string NomBu { get; set; }
        public string Directeur { get; set; }
        public string Acheteur { get; set; }
        public string Adresse1 { get; set; }
        public string Adresse2 { get; set; }
        public string Ville { get; set; }
        public string CodePostal { get; set; }
        public string Siret { get; set; }
        public string Email { get; set; }

        public List<AdresseDeFacturationFormModel> AdresseDeFacturation { get; set; }
    }

    /// <summary>
    /// Every field except Id and Adresse2 is Required.
    /// </summary>
    public class AdresseDeFacturationFormModel : IValidable
    {
        public string Id { get; set; }

        [Required(ErrorMessage = "- Adresse de facturation")]
        public string Nom { get; set; }

        [Required(ErrorMessage = "- Adresse 1")]
        public string Adresse1 { get; set; }
        public string Adresse2 { get; set; }
        [Required(ErrorMessage = "- Ville")]
        public string Ville { get; set; }

        [Required(ErrorMessage = "- Code postal")]
        public string CodePostal { get; set; }
    }

    public class RepresentantFormModel : IValidable
    {
        public string Id { get; set; }

        /// <summary>
        /// Nom, then Prenom, separated by a space: Nom "X" and Prenom "Y" give "X Y". When both are
        /// empty, the result is a single space.
        /// </summary>
        public string DisplayName
        {
            get { return $"{Nom} {Prenom}"; }
        }

        /// <summary>
        /// The empty-string defaults avoid nulls but still fail Required, which rejects empty
        /// strings unless AllowEmptyStrings is set.
        /// </summary>
        [Required(ErrorMessage = "- Nom")]
        public string Nom { get; set; } = "";

        [Required(ErrorMessage = "- Prénom")]
        public string Prenom { get; set; } = "";

        [Required(ErrorMessage = "- Email")]
        public string Email { get; set; } = "";

        [Required(ErrorMessage = "- Poste")]
        public string Poste { get; set; } = "";

        [Required(ErrorMessage = "- Téléphone")]
        public string Telephone { get; set; } = "";
    }

    /// <summary>
    /// Flat copy of a workflow step's id, order, validation and status. The parameterless
    /// constructor leaves these at their defaults.
    /// </summary>
    public class Etape
    {
        public string Id { get; set; }

        public int Order { get; set; }

        public EWorkflowValidation Validation { get; set; }

        public EStatutWorkflow Statut { get; set; }

        public Etape()
        {

        }

        public Etape(EtapeWorkflow etapeWorkflow)
        {
            Id = etapeWorkflow.Id;
            Order = etapeWorkflow.Order;
            Validation = etapeWorkflow.Validation;
            Statut = etapeWorkflow.Statut;
        }
    }
}
