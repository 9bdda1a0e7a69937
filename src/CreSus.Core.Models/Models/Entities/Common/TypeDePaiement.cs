using System.Linq.Expressions;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
namespace Dravotra.CreSus.Core.Models.Models.Entities;

/// <summary>
/// Représente un objet TypeDePaiement pour la preation
/// </summary>
[ParameterAdd]
[ParameterDelete]
public class TypeDePaiement : AbstractParametrableEntity<TypeDePaiement, TypeDePaiement>
{
    /// <summary>
    /// Nom du Type de paiement
    /// </summary>
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text,"Nom", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }
    /// <summary>
    /// Expression Mapper pour les listes paramétrables
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<TypeDePaiement, TypeDePaiement>> Mapper => u => new TypeDePaiement()
    {
        Id = u.Id,
        Nom = u.Nom,
    };

    /// <summary>
    /// Trigger appelé par la fonctionnionalité dynamique
    /// </summary>
    public override void EntityUpdater(TypeDePaiement entity)
    {
        entity.Nom = Nom;
    }

    /// <summary>
    /// Récupérer ou créer l'entité associée aux Parametres si non existante
    /// </summary>
    /// <returns></returns>
    public override async Task<TypeDePaiement> GetEntity() => new TypeDePaiement()
    {
        Nom = Nom
    };

    /// <summary>
    /// Liste des ContratSousTraitance associées
    /// </summary>
    [JsonIgnore]
    public virtual List<ContratSousTraitance> ContratSousTraitances { get; set; } = new List<ContratSousTraitance>();
}
