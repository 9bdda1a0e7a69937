/*
 * Defines an evaluation template that holds note headers and questions, may point to a
 * DocumentAchat, and is linked to several supplier types; the document and supplier types are left
 * out of JSON.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.Utilisateurs.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Dravotra.CreSus.Core.Models.Models.Enums;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

public class ModeleEvaluation : AbstractEntityAchat
{
    public string? DocEvaluationId { get; set; }
    [JsonIgnore]
    [ForeignKey("DocEvaluationId")]
    public DocumentAchat? DocEvaluation { get; set; }
    public List<ModeleNoteHeader> Headers { get; set; } = [];
    public List<ModeleQuestion> Questions { get; set; } = [];
    [JsonIgnore]
    public virtual List<TypeFournisseur> TypeFournisseurs { get; set; } = [];

    /// <summary>
    /// The public parameterless constructor gives the base a null name and creator, so instances
    /// built this way start without them.
    /// </summary>
    public ModeleEvaluation() : base(null, null) { }
    public ModeleEvaluation(string nom, Utilisateur createur) : base(nom, createur) { }
}
