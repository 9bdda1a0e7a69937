using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Entities;

/// <summary>
/// Représente un type de document lié à un fournisseur
/// </summary>
[ParameterAdd]
[ParameterDelete]
public class TypeDocument : AbstractParametrableEntity<TypeDocument, TypeDocument>
{
    /// <summary>
    /// Nom du type de document
    /// </summary>
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Type", EParameterDisplayType.Table)]
    public override string? Nom { get => base.Nom; set => base.Nom = value; }
    
    /// <summary>
    /// Le type est éditable ou non
    /// </summary>
    [ParameterEdit(EParameterDisplayType.Invisible)]
    public bool NonEditable { get; set; }

    /// <summary>
    /// Liste des liaison vers les types de fournisseurs
    /// </summary>
    [JsonIgnore]
    public virtual List<TypeDocumentTypeFournisseurLink> TypeDocumentTypeFournisseurLinks { get; set; }

    /// <summary>
    /// Liste des documents d'achat associés au type
    /// </summary>
    [JsonIgnore]
    public virtual List<DocumentAchat> DocumentAchats { get; set; }
    
    /// <summary>
    /// Les champs complémentaires associé au document d'achat
    /// </summary>
    [JsonIgnore]
    public virtual List<ChampComplementaireDocument> ChampComplementaireDocuments { get; set; } = new();
    
    /// <summary>
    /// Liens entre documents nécessaire pour chaque Famille
    /// </summary>
    [JsonIgnore]
    public virtual List<TypeDocumentFamilleLink> FamilleLinks { get; set; }

    /// <summary>
    /// Expression Mapper pour les listes paramétrables
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<TypeDocument, TypeDocument>> Mapper => u => new TypeDocument()
    {
        Id = u.Id,
        Nom = u.Nom,
        NonEditable = u.NonEditable
    };

    /// <summary>
    /// Récupérer ou créer l'entité associée aux Parametres si non existante
    /// </summary>
    /// <returns></returns>
    public override async Task<TypeDocument> GetEntity() => new TypeDocument()
    {
        Nom = Nom,
        NonEditable = NonEditable
    };

    /// <summary>
    /// Trigger appelé par la fonctionnionalité dynamique
    /// </summary>
    public override void EntityUpdater(TypeDocument entity)
    {
        entity.Nom = Nom;
        entity.NonEditable = NonEditable;
    }
}

/// <summary>
/// Class lien entre type de document et famille
/// </summary>
public class TypeDocumentFamilleLink : AbstractEntityAchat
{
    /// <summary>
    /// Propriété type de document
    /// </summary>
    public string TypeDocumentId { get; set; }

    /// <summary>
    /// Propriété type de document
    /// </summary>
    [ForeignKey(nameof(TypeDocumentId))]
    public TypeDocument TypeDocument { get; set; }

    /// <summary>
    /// Propriété famille
    /// </summary>
    public string FamilleId { get; set; }

    /// <summary>
    /// Propriété famille
    /// </summary>
    [ForeignKey(nameof(FamilleId))] 
    public Famille Famille { get; set; }
    
    /// <summary>
    /// Constructeur vide utilisé par l'EF
    /// </summary>
    public TypeDocumentFamilleLink() : base(null, null)
    {
    }

    /// <summary>
    /// Constructeur initialisant les entitées
    /// </summary>
    public TypeDocumentFamilleLink(string nom, Utilisateur createur, string typeDocumentId, string familleId) : base(nom,
        createur)
    {
        TypeDocumentId = typeDocumentId;
        FamilleId = familleId;
    }
}

/// <summary>
/// Class lien entre type de document et type de fournisseur pour un besoin de contrôle sur ce fournisseur supplémentaire
/// </summary>
public class TypeDocumentTypeFournisseurLink : AbstractEntityAchat
{
    /// <summary>
    /// Propriété type de document
    /// </summary>
    public string TypeDocumentId { get; set; }

    /// <summary>
    /// Propriété type de document
    /// </summary>
    [ForeignKey(nameof(TypeDocumentId))]
    public TypeDocument TypeDocument { get; set; }

    /// <summary>
    /// Propriété type de fournisseur
    /// </summary>
    public string TypeFournisseurId { get; set; }

    /// <summary>
    /// Propriété type de fournisseur
    /// </summary>
    [ForeignKey(nameof(TypeFournisseurId))] 
    public TypeFournisseur TypeFournisseur { get; set; }
    
    /// <summary>
    /// Constructeur vide utilisé par l'EF
    /// </summary>
    public TypeDocumentTypeFournisseurLink() : base(null, null)
    {
    }

    /// <summary>
    /// Constructeur initialisant les entitées
    /// </summary>
    public TypeDocumentTypeFournisseurLink(string nom, Utilisateur createur, string typeDocumentId, string typeFournisseurId) : base(nom,
        createur)
    {
        TypeDocumentId = typeDocumentId;
        TypeFournisseurId = typeFournisseurId;
    }
}
