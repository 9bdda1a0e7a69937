/*
 * Defines a subfamily parameter under a Famille, with a required Code, Nom and FamilleId picked
 * through a select editor. Mapper also projects the parent Famille navigation, while GetEntity and
 * EntityUpdater carry only the FamilleId key. GetDisplayName combines Code and Nom the same way as
 * Famille.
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
public class SousFamille : AbstractParametrableEntity<SousFamille, SousFamille>
{
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Code", EParameterDisplayType.Table)]
    public string Code { get; set; }
    [ParameterRequired]
    [ParameterEdit(EParameterType.Text, "Désignation", EParameterDisplayType.Table)]
    public override string Nom { get => base.Nom; set => base.Nom = value; }

    /// <summary>
    /// This is the key named in Famille's ParameterHierarchy attribute; unlike Famille's
    /// supplier-type select, it uses the Select display type.
    /// </summary>
    [ParameterRequired]
    [ParameterEdit(EParameterType.Select, "Famille", "Nom", "Famille", EParameterDisplayType.Select)]
    public string FamilleId { get; set; }

    [ForeignKey("FamilleId")]
    public Famille? Famille { get; set; }

    /// <summary>
    /// Etablissements and AlerteFilterLinks have no initializer, so they are null until set or
    /// loaded, unlike Famille's empty lists.
    /// </summary>
    [JsonIgnore]
    public virtual List<Etablissement> Etablissements { get; set; }

    [JsonIgnore]
    public virtual List<AlerteFilterLink> AlerteFilterLinks { get; set; }
    [JsonIgnore]
    [IgnoreDataMember]
    public override Expression<Func<SousFamille, SousFamille>> Mapper
    {
        get
        {
            return (u) => new SousFamille
            {
                Id = u.Id!,
                Nom = u.Nom!,
                Code = u.Code,
                FamilleId = u.FamilleId,
                Famille = u.Famille

            };
        }
    }
    public string GetDisplayName()
    {
        // Code "SF2" and Nom "Chêne" give "SF2 - Chêne"; a null Code yields " - Chêne".
        return Code + " - " + Nom;
    }
    
    public override async Task<SousFamille> GetEntity()
    {
        // No Id and no Famille navigation are set; the parent is referenced only by FamilleId.
        return new SousFamille()
        {
            Nom = Nom,
            Code = Code,
            FamilleId = FamilleId
        };
    }

    public override void EntityUpdater(SousFamille entity)
    {
        entity.Nom = Nom;
        entity.Code = Code;
        // The parent is reassigned through the key alone; the Famille navigation on the entity is
        // left as it was.
        entity.FamilleId = FamilleId;
    }
}
