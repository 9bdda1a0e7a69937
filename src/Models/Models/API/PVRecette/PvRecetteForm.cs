/*
 * A form model that gathers the data for a PvRecette over three steps and turns it into a new
 * PvRecette entity through GeneratePv. Each computed bool? property returns null when its check
 * fails and true when it passes, so its [Required] attribute raises the given message. The public
 * constructors fill the form from an init form plus commandes, from a saved PvRecette with its
 * links, or from a ContratSousTraitance. Each first chains to the private constructor, which
 * totals the amounts already received from link records. Emails are kept as EmailDto rows and read
 * back as a plain string list.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Helpers;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette
{
    public class PvRecetteForm : IValidable
    {
        #region First Step
        [RequiredSubObject]
        public InitialisationPvRecetteForm InitForm { get; set; }
        /// <summary>
        /// Built fresh from EmailDtos on every read, so adding to the returned list does not change
        /// the form.
        /// </summary>
        public List<string> Emails
        {
            get
            {
                List<string> result = new();
                result.AddRange(EmailDtos.Select(e => e.Email));
                return result;
            }
        }

        public List<EmailDto> EmailDtos { get; set; } = new();

        /// <summary>
        /// Returns null at the first address, trimmed, that fails the pattern, and that null is
        /// what trips [Required]. An empty email list passes.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir une adresse mail valide.")]
        public bool? _controlEmail => ControlCommandeEmail();

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez ne pas avoir de doublon de mail.")]
        public bool? _controlUniciteEmail => ControlUniciteEmail();

        /// <summary>
        /// Not serialized itself; the value travels as TicksExamenTravaux. Reading rebuilds it from
        /// the ticks alone, so the result's DateTimeKind is Unspecified whatever Kind was set.
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir une date d'examen des travaux.")]

        public DateTime? DateExamenTravaux
        {
            get => TicksExamenTravaux is not null
            ? new DateTime(TicksExamenTravaux.Value)
            : null;
            set => TicksExamenTravaux = value is null ? null : value.Value.Ticks;
        }

        public long? TicksExamenTravaux { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir un établissement.")]
        public string SelectedEtablissementId { get; set; }

        public string? Commentaire { get; set; }
        public string? IdentifiantUtilisateur { get; set; }
        public double? MontantDejaReceptionne { get; set; }
        // Montant déjà réceptionné par numéro de commande
        public Dictionary<string, double> MontantsDejaReceptionnes { get; set; } = new();

        public string? NumAffaire { get; set; }
        public string TypeId { get; set; } = "";

        #endregion

        #region Second Step

        public string? Emetteur { get; set; }

        public string? TdbId { get; set; }

        /// <summary>
        /// Fails only when TdbId is blank and InitForm.IdPvRecette is blank too, so a form with a
        /// non-blank IdPvRecette never needs a dashboard. InitForm must be set before validation
        /// reads this.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir un tableau de bord.")]
        public bool? _controlTdbId => string.IsNullOrWhiteSpace(TdbId) && string.IsNullOrWhiteSpace(InitForm.IdPvRecette) ? null : true;

        public string Agence { get; set; }

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir une entité.")]
        public bool? _controlAgence => string.IsNullOrWhiteSpace(Agence) && string.IsNullOrWhiteSpace(InitForm.IdPvRecette) ? null : true;

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Veuillez saisir le montant réceptionné.")]
        public bool? _controlMontantReception => ControlMontantReception();

        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Le montant receptionné ne peut pas être supérieur au montant total de la commande.")]
        public bool? _controlMontantReceptions => ControlCommandeMontantReception();

        /// <summary>
        /// ControlNumAffaire needs exactly six characters of any kind except a newline, and a null
        /// NumAffaire counts as empty and fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Le n° affaire doit faire 6 caractères")]
        public bool? _controlNumAffaire => ControlNumAffaire();

        #endregion

        #region Third Step

        [RequiredSubObject]
        public EvaluationForm Evaluation { get; set; } = new();

        #endregion

        public bool SoldeManuel { get; set; }
        public string CodeSite { get; set; } = "";
        public bool EnvoiPVR { get; set; } = true;

        #region Constructors
        public PvRecetteForm()
        {
            
        }

        /// <summary>
        /// Total of every link's Montant, plus a per-order split keyed by Commande.Numero, with
        /// links that have no Commande grouped under "". For example, links of 100 and 50 on C1 and
        /// 30 on C2 give 180 and {C1: 150, C2: 30}. Null links give 0 and an empty dictionary.
        /// </summary>
        private PvRecetteForm(IEnumerable<PvRecetteCommandeLink> links)
        {
            MontantDejaReceptionne = links?.Sum(c => c.Montant) ?? 0.0;
            MontantsDejaReceptionnes = links?.GroupBy(l => l.Commande?.Numero ?? "").ToDictionary(g => g.Key, g => g.Sum(l => l.Montant)) ?? new();
        }

        public PvRecetteForm(InitialisationPvRecetteForm initForm, IEnumerable<Commande> commandes) : this(commandes.SelectMany(c => c.PvRecetteCommandeLinks))
        {
            InitForm = new(initForm, commandes);
        }

        /// <summary>
        /// Reloads a saved PvRecette. Createur and each note's ModeleNote are read without null
        /// checks, so they must be loaded. A null CreateurId becomes "".
        /// </summary>
        public PvRecetteForm(Models.Entities.PvRecette pvRecette, IEnumerable<PvRecetteCommandeLink> links) : this(links)
        {
            InitForm = new(pvRecette);
            SelectedEtablissementId = pvRecette.EtablissementId;
            List<EmailDto> emails = new();
            emails.AddRange(pvRecette.Emails.Select(e => new EmailDto() { Email = e }));
            EmailDtos = emails;
            DateExamenTravaux = pvRecette.ExamenTravaux;
            CodeSite = pvRecette.CodeSite;
            NumAffaire = pvRecette.NumAffaire;
            IdentifiantUtilisateur = pvRecette.CreateurId ?? "";
            Commentaire = pvRecette.Commentaire;
            Emetteur = pvRecette.Createur.DisplayName;
            Evaluation = new()
            {
                Commentaire = pvRecette.CommentaireEvaluation,
                Responses = pvRecette.EvaluationNotes.Select(
                    e =>
                    new ResponseEvaluationForm()
                    {
                        IdNote = e.ModeleNoteId,
                        IdQuestion = e.ModeleNote.ModeleQuestionId,
                        Value = e.ModeleNote.Value
                    }
                    ).ToList()
            };
        }

        /// <summary>
        /// When the contract has no Commande, the chained constructor gets null, so both received
        /// totals start at zero.
        /// </summary>
        public PvRecetteForm(Entities.ContratSousTraitance contratSousTraitance)
            : this(contratSousTraitance.Commande?.PvRecetteCommandeLinks)
        {
            InitForm = new(contratSousTraitance, contratSousTraitance.Commande);
            NumAffaire = contratSousTraitance.NumAffaire;
            SelectedEtablissementId = contratSousTraitance.IdEtablissement;
            TdbId = contratSousTraitance.IdTableauDeBord;
            Agence = contratSousTraitance.AgenceEntite;
            CodeSite = contratSousTraitance.CodeSite;
        }
        #endregion

        /// <summary>
        /// ReceptionAvecReserve and ReceptionSansReserve are always opposites, with "avec" true
        /// only for PARTIELLE_UNITAIRE. Missing ticks give DateTime of zero ticks. TdbIds always
        /// holds one entry, even a null one. DemandeEnvoiAlerte gets the current UTC time only when
        /// EnvoiPVR is set.
        /// </summary>
        public Models.Entities.PvRecette GeneratePv()
        {
            Models.Entities.PvRecette pv = new()
            {
                EtablissementId = SelectedEtablissementId,
                ExamenTravaux = new(TicksExamenTravaux ?? 0),
                ReceptionAvecReserve = InitForm.TypePV == ETypePVRecette.PARTIELLE_UNITAIRE,
                ReceptionSansReserve = InitForm.TypePV != ETypePVRecette.PARTIELLE_UNITAIRE,
                Commentaire = Commentaire ?? "",
                CommentaireEvaluation = Evaluation?.Commentaire ?? "",
                Type = InitForm.TypePV,
                Emails = Emails,
                ModeleEvaluationId = Evaluation.IdModelEvaluation,
                CodeSite = CodeSite!,
                NumAffaire = NumAffaire ?? "",
                TdbIds = [TdbId],
                DemandeEnvoiAlerte = EnvoiPVR ? DateTime.UtcNow : null
            };
            return pv;
        }

        /// <summary>
        /// Applies only to PARTIELLE_UNITAIRE forms, where any commande with a null amount or one
        /// under 0.01 fails.
        /// </summary>
        private bool? ControlMontantReception()
        {
            if (InitForm.TypePV == ETypePVRecette.PARTIELLE_UNITAIRE && InitForm.Commandes.Any(c => c.Montant is null || c.Montant < 0.01))
                return null;
            return true;
        }

        /// <summary>
        /// For each commande, adds the entered amount to what was already received under its Numero
        /// (0 if absent) and fails if that sum is above MontantTotal beyond the helper's tolerance.
        /// For example, a total of 1000 with 700 received and 350 entered gives 1050, which fails.
        /// </summary>
        private bool? ControlCommandeMontantReception()
        {
            return InitForm.Commandes.Any(commande => CommandesHelper.IsMoreAndNotAlmostEqual((commande.Montant ?? 0.0) + MontantsDejaReceptionnes.GetValueOrDefault(commande.Numero), commande.MontantTotal ?? 0.0)) ? null : true;
        }
        private bool? ControlUniciteEmail()
        {
            foreach (string email in Emails)
            {
                if (Emails.Count(e => e?.Trim().ToLower() == email?.Trim().ToLower()) > 1)
                    return null;
            }
            return true;
        }

        private bool? ControlCommandeEmail()
        {
            foreach (string email in Emails)
                if (!Regex.IsMatch(email?.Trim() ?? "", "^[\\w-\\.]+@([\\w-]+\\.)+[\\w-]{2,4}$")) return null;
            return true;
        }

        private bool? ControlNumAffaire() => Regex.IsMatch(NumAffaire ?? "", "^.{6}$") ? true : null;
        
    }

    public class EmailDto
    {
        public string Email { get; set; }
        /// <summary>
        /// Each new EmailDto gets its own Guid string, so two rows with the same Email still have
        /// different Ids.
        /// </summary>
        public string Id { get; internal set; } = Guid.NewGuid().ToString();
    }
}
