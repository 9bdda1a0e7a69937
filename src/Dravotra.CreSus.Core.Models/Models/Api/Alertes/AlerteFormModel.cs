/*
 * Holds an alert's editable state for a form and checks it with DataAnnotations. Each Control
 * property is computed from other fields and returns true when its rule holds or null when it
 * fails, so its [Required] attribute reports the attached message. The checks tied to one
 * condition kind compare TypeCondition with a condition entity's full type name and pass when
 * another kind is selected. The constructor from an Alerte entity flattens it into this form. It
 * deserializes the stored JSON lists, copies the concrete condition into ConditionFormData, and
 * turns filter and user links into rows.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Alertes;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes {
	public class AlerteFormModel : IValidable {
		public string Id { get; set; }

		[Required(ErrorMessage = "L'intitulé de l'alerte n'est pas renseigné")]
		public string Nom { get; set; }

		[Required(ErrorMessage = "L'objet du message n'est pas renseigné")]
		public string Objet { get; set; }

		[Required(ErrorMessage = "Le contenu du message n'est pas renseigné")]
		public string Message { get; set; }

		/// <summary>
		/// Holds several addresses separated by ";", as one string. The entity constructor builds
		/// it by joining a JSON list, and controlOtherMail checks it.
		/// </summary>
		public string OtherMail { get; set; }

		/// <summary>
		/// Le type de la condition < formatée pour le modal
		/// </summary>
		public string TypeCondition { get; set; }

		/// <summary>
		/// Holds role identity names; controlRole looks for agency roles among them.
		/// </summary>
		public List<string> Roles { get; set; } = new List<string>();

		public List<UserViewModel> Destinataires { get; set; } = new List<UserViewModel>();

		/// <summary>
		/// Becomes null, not empty, when the entity's AgencesFilter is null, because of the ?. in
		/// the constructor.
		/// </summary>
		public IEnumerable<string> Agences { get; set; } = Array.Empty<string>();

		/// <summary>
		/// Objet de la condition < formatée pour le modal
		/// </summary>
		public ConditionFormData Condition { get; set; } = new ConditionFormData();

		/// <summary>
		/// Holds the alert's sender type as an int; the value 0 makes ControlTypeEnvoi fail.
		/// </summary>
		public int TypeSenderInt { get; set; }

		public bool AllUsers { get; set; }

		public bool AllModels { get; set; }

		/// <summary>
		/// Période jusqu'à laquelle les contrôles d'une condition doivent être effectués  
		/// </summary>
		public int Frequence { get; set; }

		/// <summary>
		/// Alertes sur les familles + Types + SousFamilles
		/// </summary>
		public List<FilterAlerteFormModel> FilterAlertes { get; set; } = new List<FilterAlerteFormModel>();

		/// <summary>
		/// Envoi du mail au fournisseur en plus
		/// </summary>
		public bool ContactFournisseur { get; set; }

		public bool ReadOnly { get; set; }

		/// <summary>
		/// Mail existant à envoyer tout les x jours
		/// </summary>
		public bool Repetition { get; set; }

		/// <summary>
		/// Alerte sans conditions
		/// </summary>
		[Required(ErrorMessage = "Une condition doit être sélectionnée")]
		public bool? NoCondition { get; set; }

		/// <summary>
		/// Contrôle pour savoir si des familles ont été choisies pour l'alerte
		/// </summary>
		[Required(ErrorMessage = "Aucun type de founisseur n'est renseigné")]
		public bool? ControlAnyModel {
			get {
				// Fails only when AllModels is false and FilterAlertes is empty.
				return AllModels == true || FilterAlertes.Any() ? true : null;
			}
		}

		/// <summary>
		/// Contrôle frequence
		/// </summary>
		[Required(ErrorMessage = "La fréquence doit âtre supérieur ou égale à 0")]
		public bool? ControlFrequence {
			get {
				// Passes for any non-negative Frequence, or any value when Repetition is set. The
				// stricter minimum for repetitions is checked by ControlFrequenceRepetition.
				return Repetition || Frequence >= 0 ? true : null;
			}
		}

		/// <summary>
		/// Contrôle du type d'envoi de l'alerte
		/// </summary>
		[Required(ErrorMessage = "Le type d'envoi du message n'est pas renseigné")]
		public bool? ControlTypeEnvoi {
			get {
				// Only a positive sender type passes; 0, the default for a new form, gives null.
				return TypeSenderInt > 0 ? true : null;
			}
		}

		[Required(ErrorMessage = "Les statuts doivent être différents")]
		public bool? ControlStatutFournisseurDifferent {
			get {
				return controlStatutFournisseurDifferent();
			}
		}

		[Required(ErrorMessage = "Les statuts doivent être différents")]
		public bool? ControlStatutCSTDifferent {
			get {
				return controlStatutCSTDifferent();
			}
		}

		[Required(ErrorMessage = "Le nombre de jours de la condition doit être supérieur ou égale à zéro")]
		public bool? ControlJoursDocument {
			get {
				return controlJoursDocument();
			}
		}

		[Required(ErrorMessage = "Le pourcentage de la condition doit être entre 0 et 100%")]
		public bool? ControlEvaluationPoucentage {
			get {
				return controlEvaluationPoucentage();
			}
		}

		/// <summary>
		/// Contrôle destinataires
		/// </summary>
		[Required(ErrorMessage = "Les destinataires ne sont pas renseignés")]
		public bool? ControlDestinataires {
			get {
				return controlDestinataires();
			}
		}

		[Required(ErrorMessage = "Au moins un rôle agence doit être sélectionné pour les agences choisis")]
		public bool? ControlRole {
			get {
				return controlRole();
			}
		}

		[Required(ErrorMessage = "Un email n'est pas correct ou les emails ne sont pas séparé par un \";\" dans le champ Autre des destinataires")]
		public bool? ControlOtherMail {
			get {
				return controlOtherMail();
			}
		}

		[Required(ErrorMessage = "Le temps de répétition doit être supérieur à zéro")]
		public bool? ControlFrequenceRepetition {
			get {
				// With Repetition set, Frequence must be at least 1. For example, Repetition true
				// with Frequence 0 gives null, while Repetition false with Frequence 0 passes.
				if(!Repetition || Frequence >= 1) {
					return true;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// The value -1 means no status was chosen. Only two chosen and equal statuses fail: 2 and
		/// 2 give null, while -1 and -1 pass.
		/// </summary>
		private bool? controlStatutFournisseurDifferent() {
			if(TypeCondition != typeof(ConditionChangementStatutFournisseur).FullName)
				return true;
			if((Condition.AncienStatutEtablissement != -1) && (Condition.NouveauStatutEtablissement != -1) &&
				Condition.AncienStatutEtablissement == Condition.NouveauStatutEtablissement)
				return null;
			return true;
		}

		/// <summary>
		/// Follows the same rule as the supplier status check, applied to the subcontracting
		/// contract statuses.
		/// </summary>
		private bool? controlStatutCSTDifferent() {
			if(TypeCondition != typeof(ConditionChangementStatutContratSousTraitance).FullName)
				return true;
			if((Condition.AncienStatutContratSousTraitance != -1) && (Condition.NouveauStatutContratSousTraitance != -1) &&
				Condition.AncienStatutContratSousTraitance == Condition.NouveauStatutContratSousTraitance)
				return null;
			return true;
		}

		private bool? controlJoursDocument() {
			if(TypeCondition != typeof(ConditionValiditeDocumentEtablissement).FullName)
				return true;
			// When the "exceeded" option is off, a day count is required and must be non-negative.
			// Depasse false with null days gives null; Depasse true ignores the day count.
			if(Condition.DepasseValiditeDocumentFournisseure == false &&
				(Condition.JoursEcheanceValiditeDocumentFournisseure == null || Condition.JoursEcheanceValiditeDocumentFournisseure < 0))
				return null;
			return true;
		}

		private bool? controlEvaluationPoucentage() {
			if(TypeCondition != typeof(ConditionEvaluation).FullName)
				return true;
			// Unless the "unacceptable" option is set, the percentage must lie between 0 and 100
			// inclusive. A value of 101 or null gives null.
			if(Condition.EvaluationInacceptable == false &&
				(Condition.PourcentageNiveauEvaluation == null || Condition.PourcentageNiveauEvaluation < 0 || Condition.PourcentageNiveauEvaluation > 100))
				return null;
			return true;
		}

		private bool? controlDestinataires() {
			// Workflow and PV conditions need no recipients. Otherwise, any one of these is
			// enough: AllUsers, a listed user, a non-blank OtherMail or a role.
			if(TypeCondition != typeof(ConditionWorkflow).FullName && TypeCondition != typeof(ConditionCreationPvRecette).FullName
				&& AllUsers == false && Destinataires.Any() == false && string.IsNullOrWhiteSpace(OtherMail) &&
				Roles.Any() == false)
				return null;
			return true;
		}

		private bool? controlRole() {
			// When at least one recipient agency is chosen, Roles must contain one of the five
			// agency role names. The role objects are created here only to read their
			// IdentityName. A null DestinataireAgences passes, because ?.Any() then yields null.
			if(DestinataireAgences?.Any() == true && (Roles.Contains(new RDemandeurCreSus().IdentityName) == false
			&& Roles.Contains(new RManagerCreSus().IdentityName) == false && Roles.Contains(new RApprovisionneurCreSus().IdentityName) == false
			&& Roles.Contains(new RAcheteurLocalCreSus().IdentityName) == false && Roles.Contains(new RAdministrateurAgenceCreSus().IdentityName) == false))
				return null;
			return true;
		}

		private bool? controlOtherMail() {
			// An empty or blank field passes, because other addresses are optional.
			if(!string.IsNullOrWhiteSpace(OtherMail)) {
				Regex regex = new Regex("^((([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+); *)*)(([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+))$");
				string mail = OtherMail;
				// Line breaks are stripped before matching, so a list entered over several lines
				// still validates.
				mail = mail.Replace("\r", "").Replace("\n", "");
				var match = regex.Match(mail);
				if(!match.Success) {
					return null;
				}
			}
			return true;
		}

		/// <summary>
		/// Lists the agencies that receive the alert; controlRole reads it.
		/// </summary>
		public IEnumerable<string> DestinataireAgences { get; set; } = Array.Empty<string>();

		public AlerteFormModel() {

		}

		/// <summary>
		/// Builds the form from a stored alert so that the existing alert can be shown or edited.
		/// </summary>
		public AlerteFormModel(Alerte a) {
			Id = a.Id;
			ReadOnly = !a.Editable;
			Nom = a.Nom;
			Objet = a.Subject;
			Message = a.Message;
			ContactFournisseur = a.ContactFournisseur;
			if(a.OtherDestinataireJson != null) {
				OtherMail = "";
				JsonConvert.DeserializeObject<List<string>>(a.OtherDestinataireJson).ForEach((s) => {
					if(!string.IsNullOrEmpty(OtherMail)) {
						OtherMail += ";";
					}
					OtherMail += s;
				});
			}
			Frequence = a.Frequence;
			// A missing JSON value becomes an empty list, so later Any() and Contains() calls have
			// a list to work on.
			Roles = a.RoleJson == null ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(a.RoleJson);
			DestinataireAgences = a.AgenceDestinataireJson == null ? new List<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(a.AgenceDestinataireJson);
			AllUsers = a.AllUser;
			AllModels = a.AllTypeFournisseur;
			// Repetition is inferred from the presence of any child alert.
			Repetition = a.AlerteFilles.Any();
			this.TypeSenderInt = (int)a.TypeSender;
			// Set from the entity in every case, so the [Required] check on NoCondition passes for
			// loaded alerts.
			NoCondition = a.Condition == null;

			// Each branch copies the subtype's values and sets TypeCondition to the full type name
			// that the control methods compare against.
			if(a.Condition is ConditionChangementStatutFournisseur) {
				ConditionChangementStatutFournisseur c = (ConditionChangementStatutFournisseur)a.Condition;
				// A null status is stored as -1, the "not chosen" value that the status checks
				// skip.
				Condition.NouveauStatutEtablissement = (int?)c.NouveauStatut ?? -1;
				Condition.AncienStatutEtablissement = (int?)c.AncientStatut ?? -1;
				TypeCondition = typeof(ConditionChangementStatutFournisseur).FullName;
			}
			if(a.Condition is ConditionChangementStatutContratSousTraitance) {
				ConditionChangementStatutContratSousTraitance c = (ConditionChangementStatutContratSousTraitance)a.Condition;
				Condition.NouveauStatutContratSousTraitance = (int?)c.NouveauStatut ?? -1;
				Condition.AncienStatutContratSousTraitance = (int?)c.AncientStatut ?? -1;
				TypeCondition = typeof(ConditionChangementStatutContratSousTraitance).FullName;
			} else if(a.Condition is ConditionValiditeDocumentEtablissement) {
				ConditionValiditeDocumentEtablissement c = (ConditionValiditeDocumentEtablissement)a.Condition;
				Condition.DepasseValiditeDocumentFournisseure = c.Depasse;
				Condition.JoursEcheanceValiditeDocumentFournisseure = c.Echance;
				TypeCondition = typeof(ConditionValiditeDocumentEtablissement).FullName;
			} else if(a.Condition is ConditionEvaluation) {
				ConditionEvaluation c = (ConditionEvaluation)a.Condition;
				Condition.EvaluationInacceptable = c.Inacceptable;
				Condition.PourcentageNiveauEvaluation = c.Pourcentage;
				TypeCondition = typeof(ConditionEvaluation).FullName;
			} else if(a.Condition is ConditionWorkflow) {
				ConditionWorkflow c = (ConditionWorkflow)a.Condition;
				Condition.ConditionWorkflow = c.Condition;
				TypeCondition = typeof(ConditionWorkflow).FullName;
			} else if(a.Condition is ConditionCreationPvRecette) {
				TypeCondition = typeof(ConditionCreationPvRecette).FullName;
			}

			// Agencies are stored as one comma-separated string.
			Agences = a.AgencesFilter?.Split(',');

			foreach(var link in a.AlerteFilterLinks) {
				// The type name falls back from the link to its family and then to its subfamily's
				// family. Famille shows "Toutes" when neither a family id nor a subfamily is set,
				// and SousFamille shows "Toutes" when no subfamily is set.
				var filter = new FilterAlerteFormModel {
					Id = link.Id,
					Type = link.TypeFournisseur?.Nom ?? (link.Famille?.TypeFournisseur?.Nom ?? link.SousFamille?.Famille?.TypeFournisseur?.Nom ?? ""),
					IdType = link.TypeFournisseurId,
					Famille = (link.FamilleId != null || link.SousFamille != null) ? (link.Famille?.Nom ?? link.SousFamille?.Famille?.Nom ?? "") : "Toutes",
					IdFamille = link.FamilleId,
					SousFamille = link.SousFamille != null ? (link.SousFamille?.Nom ?? "") : "Toutes",
					IdSousFamille = link.SousFamilleId
				};

				FilterAlertes.Add(filter);
			}

			foreach(var link in a.AlerteUserLinks) {
				// Reads link.Utilisateur directly, so each user link needs its user loaded.
				var user = new UserViewModel {
					Id = link.UtilisateurId,
					Agence = link.Utilisateur.Agence,
					Email = link.Utilisateur.Email,
					Nom = link.Utilisateur.Nom,
					Prenom = link.Utilisateur.Prenom
				};

				Destinataires.Add(user);
			}
		}
	}

	/// <summary>
	/// Carries the fields for every condition kind at once; the checks read only those for the
	/// selected TypeCondition. Status fields start at -1, meaning none chosen.
	/// </summary>
	public class ConditionFormData {
		/// <summary>
		/// ConditionChangementStatutFournisseur Ancien statut de l'établissement
		/// </summary>
		public int AncienStatutEtablissement { get; set; } = -1;

		/// <summary>
		/// ConditionChangementStatutFournisseur Nouveau statut de l'établissement
		/// </summary>
		public int NouveauStatutEtablissement { get; set; } = -1;

		/// <summary>
		/// ConditionChangementStatutContratSousTraitance Ancien statut du contrat de sou traitance
		/// </summary>
		public int AncienStatutContratSousTraitance { get; set; } = -1;

		/// <summary>
		/// ConditionChangementStatutContratSousTraitance Nouveau statut du contrat de sou traitance
		/// </summary>
		public int NouveauStatutContratSousTraitance { get; set; } = -1;

		/// <summary>
		/// ConditionValiditeDocumentEtablissement Bool pour active la notif si il dépasse la date de validité du document
		/// </summary>
		public bool DepasseValiditeDocumentFournisseure { get; set; }

		/// <summary>
		/// ConditionValiditeDocumentEtablissement Array pour active la notif si dans x jours le document dépasse la date de validité
		/// </summary>
		public int? JoursEcheanceValiditeDocumentFournisseure { get; set; }

		/// <summary>
		/// ConditionEvaluation Si un fournisseur est noté comme non acceptable
		/// </summary>
		public bool EvaluationInacceptable { get; set; }

		/// <summary>
		/// ConditionEvaluation Si un fournisseur a un pourcentage qui concordent avec le pourcentage attendu
		/// </summary>
		public int? PourcentageNiveauEvaluation { get; set; }

		/// <summary>
		/// ConditionWorkflow Si l'opertion arrive à une étape de la condition
		/// </summary>
		public EConditionWorkflow ConditionWorkflow { get; set; }

	}
}
