/*
 * Defines an acceptance report for an establishment. It records the inspection date, two
 * reservation flags, comments, amount and type, plus links to orders, to evaluation notes and to
 * an optional evaluation template. The full constructor sets the core values, while Numero, NumBu,
 * the address lists and EmailFournisseur are filled in afterwards.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Policy;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Dravotra.Utilisateurs.Models.Entities;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class PvRecette : AbstractEntityAchat
{
    public int? Numero { get; set; }

    /// <summary>
    /// NumBu "12" and Numero 5 give "PV - 12 - 5"; a null part interpolates as empty, giving for
    /// example "PV -  - 5".
    /// </summary>
    public string FormatedNumero => $"PV - {NumBu} - {Numero}";
    /// <summary>
    /// CodeSite and NumAffaire start as empty strings rather than null.
    /// </summary>
    public string CodeSite { get; set; } = "";
    public string NumAffaire { get; set; } = "";
    public List<string> Emails { get; set; } = [];
    public List<string> TdbIds { get; set; } = [];

    public string? NumBu { get; set; }
    public string EtablissementId { get; set; }

    [ForeignKey("EtablissementId")]
    public Etablissement Etablissement { get; set; }

    public DateTime ExamenTravaux { get; set; }

    /// <summary>
    /// The two reservation flags are stored independently, and the constructor stores both as
    /// given.
    /// </summary>
    public bool ReceptionAvecReserve { get; set; }

    public bool ReceptionSansReserve { get; set; }

    public string Commentaire { get; set; }
    public string? CommentaireEvaluation { get; set; }

    public string? ModeleEvaluationId { get; set; }
    [ForeignKey("ModeleEvaluationId")]
    public ModeleEvaluation? ModeleEvaluation { get; set; }
    /// <summary>
    /// Notes are left out of JSON, while PvRecetteCommandeLinks below is not, so serialized output
    /// carries the order links but not the notes.
    /// </summary>
    [JsonIgnore]
    public virtual List<PvRecetteEvaluationNote> EvaluationNotes { get; set; } = [];
    public DateTime? DemandeEnvoiAlerte { get; set; }
    public double Montant { get; set; }
    public ETypePVRecette Type { get; set; }

    /// <summary>
    /// The internal setter lets only code in this assembly assign it; both constructors leave it
    /// null.
    /// </summary>
    public string? EmailFournisseur { get; internal set; }

    public virtual List<PvRecetteCommandeLink> PvRecetteCommandeLinks { get; set; } = [];

    /// <summary>
    /// Gives the base a null name and creator and leaves EtablissementId and Commentaire null.
    /// </summary>
    public PvRecette() : base(null, null) { }

    public PvRecette(string nom, Utilisateur createur, string etablissementId, DateTime examenTravaux, bool receptionAvecReserve, bool receptionSansReserve, string commentaire, string commentaireEvaluation, double montant, ETypePVRecette type) : base(nom, createur)
    {
        EtablissementId = etablissementId;
        ExamenTravaux = examenTravaux;
        ReceptionAvecReserve = receptionAvecReserve;
        ReceptionSansReserve = receptionSansReserve;
        Commentaire = commentaire;
        CommentaireEvaluation = commentaireEvaluation;
        Montant = montant;
        Type = type;
    }
}
