/*
 * Defines a product family as an entity whose attribute-marked Code, Nom and supplier type are
 * required and editable in a parameter table, with SousFamille children linked through their
 * FamilleId. Mapper projects a stored row into a new Famille and also carries the TypeFournisseur
 * navigation. GetEntity builds a fresh instance from the editable values, and EntityUpdater copies
 * those same values onto an existing entity.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

[ParameterAdd]
[ParameterDelete]
[ParameterHierarchy(typeof(SousFamille), "FamilleId")]
public class Famille : AbstractParametrableEntity<Famille, Famille>
{
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Code", EParameterDisplayType.Table)]
    public string Code { get; set; }
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Désignation", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }
    
    [ParameterRequired][ParameterEdit(EParameterType.Select, "Type de fournisseur", "Nom", "TypeFournisseur", EParameterDisplayType.Table)]
    public string? IdTypeFournisseur { get; set; }

    [ForeignKey(nameof(IdTypeFournisseur))]
    public TypeFournisseur? TypeFournisseur { get; set; }
    
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<Famille, Famille>> Mapper
    {
        get
        {
            // As an expression tree, this can be translated by a LINQ provider into a query
            // projection; unlike GetEntity, it keeps Id and the TypeFournisseur navigation.
            return (f) => new Famille
            {
                Id = f.Id!,
                Nom = f.Nom!,
                Code = f.Code,
                IdTypeFournisseur = f.IdTypeFournisseur,
                TypeFournisseur = f.TypeFournisseur,
            };
        }
    }
    
    public string GetDisplayName()
    {
        // Code "F01" and Nom "Bois" give "F01 - Bois"; a null Code concatenates as empty, giving "
        // - Bois".
        return Code + " - " + Nom;
    }
    
    public override async Task<Famille> GetEntity()
    {
        // Id and the link collections keep their defaults, so the result is a new, unsaved family.
        return new Famille()
        {
            Nom = Nom,
            Code = Code,
            IdTypeFournisseur = IdTypeFournisseur,
        };
    }

    public override void EntityUpdater(Famille entity)
    {
        // Copies the same three fields that GetEntity sets, so a new editable property must be
        // added here, in GetEntity and in Mapper to round-trip.
        entity.Nom = Nom;
        entity.Code = Code;
        entity.IdTypeFournisseur = IdTypeFournisseur;
    }
    [JsonIgnore]
    public List<TypeDocumentFamilleLink> TypeDocumentFamilleLinks { get; set; } = [];

    [JsonIgnore]
    public virtual List<SousFamille> SousFamilles { get; set; } = [];
    
    [JsonIgnore]
    public virtual List<AlerteFilterLink> AlerteFilters { get; set; } = [];
}
