/*
 * Carries one filled-in evaluation: its model, a related record id, an optional comment, and
 * answers keyed by string.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using System.Collections.Generic;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette
{
    public class ModeleEvaluationForm : IFormApiData
    {
        public string Id { get; set; }
        public string IdPvRecette { get; set; } 
        public ModeleEvaluation ModeleEvaluation { get; set; }
        /// <summary>
        /// Starts empty, so a new instance can take answers without first assigning a dictionary.
        /// </summary>
        public Dictionary<string, string> Responses { get; set; } = new();
        public string? Commentaire { get; set; }
    }
}
