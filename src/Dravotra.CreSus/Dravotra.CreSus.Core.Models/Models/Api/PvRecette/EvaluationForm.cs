/*
 * Validates an evaluation questionnaire through DataAnnotations. Each check property returns true
 * when its rule holds and null when it fails, so the [Required] attribute on it reports the
 * attached message. Responses holds one answer per question and is compared against CountQuestion,
 * the number of questions expected.
 */
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette;

public class EvaluationForm : IValidable
{
    public string IdModelEvaluation { get; set; }
    public string Commentaire { get; set; }
    public int CountQuestion { get; set; } = 0;

    [Required(ErrorMessage = "Modèle d'évaluation invalide. Aucune question n'est renseignée.")]
    public bool? _checkResponse => Responses.Count >= 1 ? true : null;

    [Required(ErrorMessage = "Modèle d'évaluation invalide. Aucun document n'est enregistré.")]
    public bool? _checkDocEvaluation => CountQuestion != 0 ? true : null;

    [Required(ErrorMessage = "Vous devez répondre à l'intégralité du questionnaire d'évaluation.")]
    public bool? _checkCount => CountQuestion == Responses.Count ? true : null;

    [Required(ErrorMessage = "Le commentaire d'évaluation est obligatoire pour une évaluation avec au moins une note insatisfaisante.")]
    public bool? _checkCommentaire => !Responses.Any(r => r.Value <= 50) || !string.IsNullOrWhiteSpace(Commentaire) ? true : null;

    public List<ResponseEvaluationForm> Responses { get; set; } = [];
}

public class ResponseEvaluationForm
{
    public string IdNote { get; set; }
    public string IdQuestion { get; set; }
    public int Value { get; set; }
}
