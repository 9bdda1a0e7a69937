/*
 * Turns document links into one form row per document type and back. The public Build picks the
 * latest link of each TypeDocument, and the private Build derives its state, workflow flag and
 * parsed extra-field values. GetValue writes those values back as strings. WorkflowData keeps
 * validation and refusal exclusive, and BuildCommentaireValidation summarises the workflow outcome
 * as text.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using Dravotra.CreSus.Core.Models.Models.Enums;
using Microsoft.EntityFrameworkCore;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
public class ListDocumentFournisseurFormModel
{
    public string Id { get; set; }
    public List<DocumentFournisseurFormModel> Documents { get; set; } = new List<DocumentFournisseurFormModel>();
    /// <summary>
    /// Writes one block per document in workflow: its type name, then either " : validé" with the
    /// dd/MM/yyyy validity date or " : refusé" with the comment. With neither flag set, only the
    /// name is written, with no line break.
    /// </summary>
    public string BuildCommentaireValidation()
    {
        var sb = new StringBuilder();
        foreach (var document in Documents.Where(d => d.WorkflowData.IsWorkflow))
        {
            sb.Append($"Document {document.DocumentTypeName}");
            if (document.WorkflowData.IsValid == true)
            {
                sb.Append(" : validé\n");
                sb.Append($"Date de validité : {document.DateValidite?.ToString("dd/MM/yyyy")}\n");
            }
            if (document.WorkflowData.IsRefus == true)
            {
                sb.Append(" : refusé\n");
                sb.Append($"{document.WorkflowData.Commentaire}\n");
            }
        }
        return sb.ToString();
    }
}
public class DocumentFournisseurFormModel
{
    public string DocumentTypeId { get; set; }
    public string DocumentTypeName { get; set; }
    public string DocumentId { get; set; }
    public string DocumentName { get; set; }
    public DateTime? DateChargement { get; set; }
    public DateTime? DateValidite { get; set; }
    public EDocumentState DocumentState { get; set; }
    public List<ChampComplementaireData> ChampComplementaires { get; set; } = [];
    public WorkflowData WorkflowData { get; set; } = new();

    private static DocumentFournisseurFormModel Build(DocumentEtablissementLink link, TypeDocument type)
    {
        // State is AllMissing without a link or DocumentId, Partial when Validite is null or
        // earlier than now, and UpToDate otherwise; for example, a Validite one day ahead gives
        // UpToDate.
        var state = EDocumentState.UpToDate;
        if (link?.DocumentId == null)
            state = EDocumentState.AllMissing;
        else if (link.Validite == null || link.Validite < DateTime.Now)
            state = EDocumentState.Partial;

        // Missing link data becomes empty strings or null dates. The nested initializer sets
        // IsWorkflow on the existing WorkflowData instance, and a null link gives false.
        var result = new DocumentFournisseurFormModel
        {
            DocumentTypeId = type.Id,
            DocumentTypeName = type.Nom ?? "",
            DocumentId = link?.DocumentId ?? "",
            DocumentName = link?.Document?.Name ?? "",
            DateChargement = link?.Chargement,
            DateValidite = link?.Validite,
            DocumentState = state,
            WorkflowData =
            {
                IsWorkflow = link?.Statut == EStatutDocumentFournisseur.EnCours,
            }
        };

        // Every field declared on the type gets an entry, and it is filled with a value only when
        // the document holds a non-blank one.
        foreach (var champ in type.ChampComplementaireDocuments)
        {
            var champData = new ChampComplementaireData
            {
                Description = champ.Description,
                Obligatoire = champ.Obligatoire,
                IdChampComplementaireDocument = champ.Id,
                TypeChamp = champ.TypeChamp
            };
            result.ChampComplementaires.Add(champData);

            var valeurChamp = link?.Document?.ValeurChampComplementaires.FirstOrDefault(v => v.IdChampComplementaireDocument == champ.Id);
            if (valeurChamp?.Valeur != null && !string.IsNullOrWhiteSpace(valeurChamp.Valeur))
            {
                champData.IdValeurEntity = valeurChamp.Id;
                // Values are stored as strings: DATETIME as a tick count ("0" gives
                // DateTime.MinValue) and DOUBLE as current-culture text. Unparsable text makes
                // Parse throw, and other field types set only IdValeurEntity.
                switch (champ.TypeChamp)
                {
                    case ETypeChampDocument.STRING:
                        champData.ValueString = valeurChamp.Valeur;
                        break;
                    case ETypeChampDocument.DATETIME:
                        champData.ValueDateTime = new DateTime(long.Parse(valeurChamp.Valeur));
                        break;
                    case ETypeChampDocument.DOUBLE:
                        champData.ValueDouble = double.Parse(valeurChamp.Valeur);
                        break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Lazily yields one model per type, in type order. For each type it re-sorts documents by
    /// Chargement descending and takes the first one of that type, or null, which gives AllMissing.
    /// </summary>
    public static IEnumerable<DocumentFournisseurFormModel> Build(IEnumerable<DocumentEtablissementLink> documents, IEnumerable<TypeDocument> types)
    {
        foreach (var typeDocument in types)
        {
            yield return Build(documents
                .OrderByDescending(d => d.Chargement)
                .FirstOrDefault(d => d.Document.TypeDocumentId == typeDocument.Id),
                typeDocument);
        }
    }

}

public class ChampComplementaireData
{
    public string IdValeurEntity { get; set; }
    public string Description { get; set; }
    public bool Obligatoire { get; set; }
    public ETypeChampDocument TypeChamp { get; set; }
    public DateTime? ValueDateTime { get; set; }
    public string ValueString { get; set; }
    public double? ValueDouble { get; set; }
    public string IdChampComplementaireDocument { get; set; }

    public ChampComplementaireData()
    {
    }

    /// <summary>
    /// Copies all eight properties field by field.
    /// </summary>
    public ChampComplementaireData(ChampComplementaireData champ)
    {
        IdValeurEntity = champ.IdValeurEntity;
        Description = champ.Description;
        Obligatoire = champ.Obligatoire;
        TypeChamp = champ.TypeChamp;
        ValueDateTime = champ.ValueDateTime;
        ValueString = champ.ValueString;
        ValueDouble = champ.ValueDouble;
        IdChampComplementaireDocument = champ.IdChampComplementaireDocument;
    }

    /// <summary>
    /// Inverse of the parsing in Build: ticks for DATETIME, raw text for STRING, current-culture
    /// text for DOUBLE. Unset values give null, and other types throw.
    /// </summary>
    public string GetValue()
    {
        return TypeChamp switch
        {
            ETypeChampDocument.DATETIME => ValueDateTime?.Ticks.ToString(),
            ETypeChampDocument.STRING => ValueString,
            ETypeChampDocument.DOUBLE => ValueDouble?.ToString(),
            _ => throw new NotImplementedException(),
        };
    }
}

/// <summary>
/// Setting either flag to true clears the other, so both are never true at once; setting false or
/// null leaves the other unchanged. Both start false.
/// </summary>
public class WorkflowData
{
    private bool? _isValid = false;
    public bool? IsValid
    {
        get { return _isValid; }
        set
        {
            _isValid = value;
            if (value == true)
                _isRefus = false;
        }
    }
    private bool? _isRefus = false;
    public bool? IsRefus
    {
        get { return _isRefus; }
        set
        {
            _isRefus = value;
            if (value == true)
                _isValid = false;
        }
    }
    public string Commentaire { get; set; } = "";
    public bool IsWorkflow { get; set; }
}
