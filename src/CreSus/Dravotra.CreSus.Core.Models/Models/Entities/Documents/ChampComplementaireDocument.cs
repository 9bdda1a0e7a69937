/*
 * Defines a parametrable entity for a field tied to a document type, with parameter-edit
 * attributes on its properties. Mapper builds a copy from its values, and EntityUpdater writes
 * edited values onto an existing instance.
 */
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using Humbaba.Authorization;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Documents;

public class ChampComplementaireDocument : AbstractParametrableSimpleEntity<ChampComplementaireDocument, ChampComplementaireDocument>
{
    [ParameterEdit(EParameterDisplayType.TextBox, DisplayName = "Description")]
    public string? Description { get; set; }
    public ETypeChampDocument TypeChamp { get; set; }

    [ParameterEdit(EParameterDisplayType.TextBox, DisplayName = "Hashtag")]
    public string? Hashtag { get; set; }

    [ParameterEdit(EParameterType.Boolean ,"Obligatoire")]
    public bool Obligatoire { get; set; }


    // Type de document
    [ParameterEdit(EParameterType.Select, "Type de document", "Nom", "TypeDocument")]
    public string? IdTypeDocument { get; set; }
    /// <summary>
    /// IdTypeDocument is the key for this navigation, and EntityUpdater copies only that key, not
    /// the navigation object.
    /// </summary>
    [ForeignKey(nameof(IdTypeDocument))]
    public TypeDocument? TypeDocument { get; set; }


    /// <summary>
    /// Kept out of JSON and data-contract serialization; the projection also carries the loaded
    /// TypeDocument object along.
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<ChampComplementaireDocument, ChampComplementaireDocument>> Mapper => champ => new ()
    {
        Id = champ.Id,
        Description = champ.Description,
        TypeChamp = champ.TypeChamp,
        Hashtag = champ.Hashtag,
        Obligatoire = champ.Obligatoire,
        IdTypeDocument = champ.IdTypeDocument,
        TypeDocument = champ.TypeDocument
    };

    /// <summary>
    /// Id, TypeChamp and the TypeDocument navigation are not copied, so the target keeps its own
    /// values for them.
    /// </summary>
    public override void EntityUpdater(ChampComplementaireDocument entity)
    {
        entity.Description = Description;
        entity.Hashtag = Hashtag;
        entity.Obligatoire = Obligatoire;
        entity.IdTypeDocument = IdTypeDocument;
    }
    public override async Task<ChampComplementaireDocument> GetEntity()
    {
        // Every call throws NotSupportedException.
        throw new NotSupportedException();
    }
}
