/*
 * Projects a ModeleEvaluation entity, with its headers, questions and each question's notes, into
 * plain view objects through one expression tree. The view classes hold only copied scalar values
 * and lists, with no references back to entities.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette
{
    public class ModelEvaluationForm : IValidable, ISelectMapper<ModeleEvaluation, ModelEvaluationForm>
    {
        public string Id { get; set; }

        /// <summary>
        /// Both attributes keep the mapper out of JSON and data-contract output. As an Expression
        /// rather than a compiled delegate, it can be handed to a LINQ provider for translation,
        /// and each read builds a new tree.
        /// </summary>
        [JsonIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public Expression<Func<ModeleEvaluation, ModelEvaluationForm>> Mapper => m => new()
        {
            Id = m.Id,
            Headers = m.Headers!.Select(h => new HeaderModelEvaluationView { Nom = h.Nom, Value = h.Value }).ToList(),
            Questions = m.Questions.Select(q => new QuestionModelEvaluationView
            {
                Id = q.Id,
                Category = q.Category,
                Details = q.Details,
                Index = q.Index,
                Nom = q.Nom,
                Notes = q.Notes.Select(n => new NoteQuestionModelEvaluationView
                {
                    Details = n.Details,
                    Id = n.Id,
                    Value = n.Value
                }).ToList()
            }).ToList()
        };

        /// <summary>
        /// Defaults to an empty array so a form built without the mapper enumerates as empty
        /// instead of null.
        /// </summary>
        public IEnumerable<HeaderModelEvaluationView> Headers { get; set; } = Array.Empty<HeaderModelEvaluationView>();

        public IEnumerable<QuestionModelEvaluationView> Questions { get; set; } = Array.Empty<QuestionModelEvaluationView>();
    }


    public class HeaderModelEvaluationView
    {
        public string Nom { get; set; }

        public int Value { get; set; }
    }
    public class QuestionModelEvaluationView
    {
        public string Id { get; set; }
        public int Index { get; set; }

        public string Category { get; set; }

        public string Nom { get; set; }

        public string? Details { get; set; }

        public IEnumerable<NoteQuestionModelEvaluationView> Notes { get; set; } = Array.Empty<NoteQuestionModelEvaluationView>();
    }

    public class NoteQuestionModelEvaluationView
    {
        public string Id { get; set; }
        public string? Details { get; set; }

        public int Value { get; set; }
    }
}
