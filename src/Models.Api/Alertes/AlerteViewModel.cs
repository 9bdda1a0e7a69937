/*
 * Turns one alert entity into a set of display strings, mostly French labels, plus the Actif and
 * Editable flags. The entity constructor fills each field. Recipient and supplier lists are built
 * by appending to Destinataires/DestinatairesToolTip and Fournisseurs/FournisseursToolTip, with ",
 * " between entries in the short text and "\r\n" between lines in the tooltip. Call order matters:
 * the recipient setters run before SetCondition, so a workflow condition appends its recipient
 * after them, and a PV de recette condition replaces them.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Alertes;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;
using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

/// <summary>
/// Flat row for one alert, every value already formatted as text except the two flags.
/// </summary>
public class AlerteViewModel
{
    public string? Id { get; set; }
    public string Intitule { get; set; }
    public string CreateurId { get; set; }
    public string Createur { get; set; }
    public string Agence { get; set; }
    public string Type { get; set; }
    public string Fournisseurs { get; set; }
    public string FournisseursToolTip { get; set; }
    public string Condition { get; set; }
    public string Frequence { get; set; }
    public string Envoi { get; set; }
    public string Destinataires { get; set; }
    public string DestinatairesToolTip { get; set; }
    public bool Actif { get; set; }
    public string Details { get; set; }
    /// <summary>
    /// Keeps true when the parameterless constructor is used; the entity constructor overwrites it
    /// with the alert's own Editable value.
    /// </summary>
    public bool Editable { get; set; } = true;
    
    /// <summary>
    /// Leaves every string property null and both flags at their defaults.
    /// </summary>
    public AlerteViewModel()
    {
    }

    public AlerteViewModel(Entities.Alerte alerte)
    {
        Id = alerte.Id;
        Intitule = alerte.Nom ?? "";
        CreateurId = alerte.CreateurId ?? "";
        // An alert with no creator loaded is shown as created by "Système".
        Createur = alerte.Createur?.DisplayName ?? "Système";
        // The tooltips start empty so that the first appended entry gets no leading line break.
        FournisseursToolTip = "";
        DestinatairesToolTip = "";
        SetDestinataires(alerte);
        SetFournisseurs(alerte);
        // A null agency filter is shown as covering all agencies.
        Agence = alerte.AgencesFilter ?? "Toutes les agences";
        Type = alerte.Condition?.GetType().GetDisplayName() ?? "";
        // Gives the default detail text for the condition's type; SetCondition replaces it for
        // workflow conditions.
        Details = alerte.Condition?.GetType().GetDetail() ?? "";
        SetCondition(alerte);
        List<string> sendersList = new List<string>();
        // Keeps each enum member whose bits are set in TypeSender, in Enum.GetValues order, and
        // collects its description. For example, two set flags give "A, B".
        foreach (EAlerteTypeSender v in new List<EAlerteTypeSender>(Enum.GetValues(typeof(EAlerteTypeSender)).Cast<EAlerteTypeSender>()).Where(v => alerte.TypeSender.HasFlag(v)))
        {
            sendersList.Add(v.GetDescription());
        }

        Envoi = string.Join(", ", sendersList);
        Actif = alerte.Enabled;
        // Zero or negative means no frequency: 0 gives "Aucune", 7 gives "7 jours".
        Frequence = alerte.Frequence < 1 ? "Aucune" : $"{alerte.Frequence} jours";
        Editable = alerte.Editable;
    }

    /// <summary>
    /// Builds the condition text from the concrete condition type. Some branches also change
    /// Details or the recipient fields.
    /// </summary>
    private void SetCondition(Entities.Alerte alerte)
    {
        switch (alerte.Condition)
        {
            case ConditionChangementStatutFournisseur cc:
                // A null status on either side reads as "Tous les status". With both null this
                // gives: De "Tous les status" à "Tous les status".
                Condition = $"De \"{(cc.AncientStatut != null ? cc.AncientStatut.GetDescription() : "Tous les status")}\" à \"{(cc.NouveauStatut != null ? cc.NouveauStatut.GetDescription() : "Tous les status")}\"";
                break;
            case ConditionChangementStatutContratSousTraitance sc:
                string oldStatut = sc.AncientStatut != null ? sc.AncientStatut.GetDescription() : "Tous les status";
                string newStatut = sc.NouveauStatut != null ? sc.NouveauStatut.GetDescription() : "Tous les status";

                Condition = $"De \"{oldStatut}\" à \"{newStatut}\"";
                break;
            case ConditionValiditeDocumentEtablissement cv:
                // An expired-date condition ignores Echance; otherwise 30 gives "Echéance de 30
                // jours".
                Condition = cv.Depasse ? "Date dépassé" : $"Echéance de {cv.Echance} jours";
                break;
            case ConditionEvaluation ce:
                Condition = ce.Inacceptable ? "Evaluation inacceptable" : $"Evaluation inférieur à {ce.Pourcentage}%";
                break;
            case ConditionWorkflow cw:
                Condition = cw.Condition.GetDescription();
                // Replaces the type-level detail set in the constructor with the detail attached
                // to this specific workflow value.
                Details = cw.Condition.GetAttribute<DetailAttribute>()?.Detail ?? "";
                SetDestinataireFromConditionWorkflow(cw);
                break;
            case ConditionCreationPvRecette:
                Condition = "Création d'un PV de recette";
                // Overwrites, rather than appends to, all recipients already built by
                // SetDestinataires, and sets the tooltip to the same text.
                Destinataires = "Email renseigné dans le PV de recette, l'émetteur du PV de recette et les managers des tableaux de bords du pv de recette";
                DestinatairesToolTip = "Email renseigné dans le PV de recette, l'émetteur du PV de recette et les managers des tableaux de bords du pv de recette";
                break;
            case null:
                Condition = "";
                break;
            default:
                // Any other condition type makes the whole constructor throw.
                throw new NotSupportedException("Type d'alerte non géré.");
        }

    }

    /// <summary>
    /// Maps the workflow step to the group that receives the alert: pending validations go to
    /// validators, and validated or refused outcomes go to requesters. Unlisted steps add nothing.
    /// </summary>
    private void SetDestinataireFromConditionWorkflow(ConditionWorkflow condition)
    {
        string destinataire = "";
        switch (condition.Condition)
        {
            case EConditionWorkflow.CreationFournisseurAValiderN1:
            case EConditionWorkflow.CreationFournisseurAValiderN2:
            case EConditionWorkflow.DocumentFournisseurAValiderN1:
            case EConditionWorkflow.CreationContratSousTraitanceAValiderN1:
            case EConditionWorkflow.CreationContratSousTraitanceAValiderN2:
                destinataire = "Valideurs";
                break;
            case EConditionWorkflow.CreationFournisseurValideN1:
            case EConditionWorkflow.CreationFournisseurValideN2:
            case EConditionWorkflow.CreationFournisseurRefuse:
            case EConditionWorkflow.DocumentFournisseurValideN1:
            case EConditionWorkflow.DocumentFournisseurRefuse:
            case EConditionWorkflow.CreationContratSousTraitanceValideN1:
            case EConditionWorkflow.CreationContratSousTraitanceValideN2:
            case EConditionWorkflow.CreationContratSousTraitanceRefuse:
                destinataire = "Demandeurs";
                break;
            default:
                destinataire = "";
                break;
        }

        // The separators are added even when destinataire is empty, so an unlisted step can leave
        // a trailing ", ".
        if (Destinataires != null && !string.IsNullOrEmpty(Destinataires)) { Destinataires += ", "; };
        if (!string.IsNullOrEmpty(DestinatairesToolTip)) { DestinatairesToolTip += "\r\n"; };
        Destinataires += destinataire;
        DestinatairesToolTip += destinataire;
    }

    /// <summary>
    /// When AllTypeFournisseur is set, the tooltip stays empty.
    /// </summary>
    private void SetFournisseurs(Entities.Alerte alerte)
    {
        if (alerte.AllTypeFournisseur)
        {
            Fournisseurs = "Tous les fournisseurs";
            return;
        }
        Fournisseurs = "";
        // Only enabled, non-deleted links count. The sort keys are type name, then links with a
        // family before those without (false sorts before true), then family name, then the same
        // rule for sub-family. A missing family or sub-family name sorts by TypeFournisseurId
        // instead.
        foreach (AlerteFilterLink? alerteFilterLink in alerte.AlerteFilterLinks.Where(a => !a.Deleted && a.Enabled)
                     .OrderBy(l => l.TypeFournisseur?.Nom)
                     .ThenBy(l => string.IsNullOrWhiteSpace(l.FamilleId))
                     .ThenBy(l => l.Famille?.Nom ?? l.TypeFournisseurId)
                     .ThenBy(l => string.IsNullOrWhiteSpace(l.SousFamilleId))
                     .ThenBy(l => l.SousFamille?.Nom ?? l.TypeFournisseurId))
        {
            // The separator is written before the entry's name is known, so a link that adds no
            // name still leaves a separator.
            if (!string.IsNullOrEmpty(Fournisseurs)) { Fournisseurs += ", "; };
            if (!string.IsNullOrEmpty(FournisseursToolTip)) { FournisseursToolTip += "\r\n"; };
            SetFournisseursFromAlerteFilterLink(alerteFilterLink);
        }
    }

    private void SetFournisseursFromAlerteFilterLink(AlerteFilterLink alerteFilterLink)
    {
        // Only one name is appended per link, by precedence: supplier type, then family, then
        // sub-family.
        if (alerteFilterLink.TypeFournisseurId != null)
        {
            Fournisseurs += alerteFilterLink.TypeFournisseur?.Nom;
            FournisseursToolTip += alerteFilterLink.TypeFournisseur?.Nom;
        }
        else
        {
            if (alerteFilterLink.FamilleId != null)
            {
                Fournisseurs += alerteFilterLink.Famille?.Nom;
                FournisseursToolTip += alerteFilterLink.Famille?.Nom;
            }
            else if (alerteFilterLink.SousFamilleId != null)
            {
                Fournisseurs += alerteFilterLink.SousFamille?.Nom;
                FournisseursToolTip += alerteFilterLink.SousFamille?.Nom;
            }

        }
    }

    private void SetDestinataires(Entities.Alerte alerte)
    {
        // All users replaces the individual users and roles, but supplier contacts and extra
        // emails are still appended. With ContactFournisseur set, this gives "Tous les
        // utilisateurs, Contact fournisseur", while the tooltip holds only "Contact fournisseur".
        if (alerte.AllUser) { Destinataires = "Tous les utilisateurs"; }
        else
        {
            Destinataires = "";
            SetUserDestinataires(alerte);
            SetRolesDestinataires(alerte);
        }

        SetContactFournisseurDestinataires(alerte);
        SetOtherDestinataires(alerte);
    }

    private void SetUserDestinataires(Entities.Alerte alerte)
    {
        // Appends each enabled, non-deleted user link in stored order; a link without a loaded
        // user adds only its separator.
        foreach (AlerteUserLink alerteUserLink in alerte.AlerteUserLinks.Where(a => !a.Deleted && a.Enabled))
        {
            if (!string.IsNullOrEmpty(Destinataires)) { Destinataires += ", "; };
            if (!string.IsNullOrEmpty(DestinatairesToolTip)) { DestinatairesToolTip += "\r\n"; };
            Destinataires += alerteUserLink.Utilisateur?.DisplayName;
            DestinatairesToolTip += alerteUserLink.Utilisateur?.DisplayName;
        }
    }

    private void SetRolesDestinataires(Entities.Alerte alerte)
    {
        if (!string.IsNullOrWhiteSpace(alerte.RoleJson))
        {
            // RoleJson is a JSON array of role names; a JSON null becomes an empty list, and each
            // name is resolved through the role factory to get its display name.
            List<string> roles = JsonConvert.DeserializeObject<List<string>>(alerte.RoleJson!) ?? new List<string>();
            foreach (string roleName in roles)
            {
                Utilisateurs.Models.Roles.AbstractDravotraRole role = Utilisateurs.Models.Roles.DravotraRoleFactory.MakeRole(roleName, null);

                if (!string.IsNullOrEmpty(Destinataires)) { Destinataires += ", "; };
                if (!string.IsNullOrEmpty(DestinatairesToolTip)) { DestinatairesToolTip += "\r\n"; };
                Destinataires += role.DisplayName;
                DestinatairesToolTip += role.DisplayName;
            }
        }
    }

    private void SetContactFournisseurDestinataires(Entities.Alerte alerte)
    {
        // Adds a single fixed label, not the supplier's actual contacts.
        if (alerte.ContactFournisseur)
        {
            if (!string.IsNullOrEmpty(Destinataires)) { Destinataires += ", "; };
            if (!string.IsNullOrEmpty(DestinatairesToolTip)) { DestinatairesToolTip += "\r\n"; };
            Destinataires += "Contact fournisseur";
            DestinatairesToolTip += "Contact fournisseur";
        }
    }

    private void SetOtherDestinataires(Entities.Alerte alerte)
    {
        if (!string.IsNullOrWhiteSpace(alerte.OtherDestinataireJson))
        {
            // OtherDestinataireJson is a JSON array of email addresses, each appended verbatim
            // after every other kind of recipient.
            List<string> emails = JsonConvert.DeserializeObject<List<string>>(alerte.OtherDestinataireJson);
            foreach (var mail in emails)
            {
                if (!string.IsNullOrEmpty(Destinataires)) { Destinataires += ", "; };
                if (!string.IsNullOrEmpty(DestinatairesToolTip)) { DestinatairesToolTip += "\r\n"; };
                Destinataires += mail;
                DestinatairesToolTip += mail;
            }
        }
    }
}
