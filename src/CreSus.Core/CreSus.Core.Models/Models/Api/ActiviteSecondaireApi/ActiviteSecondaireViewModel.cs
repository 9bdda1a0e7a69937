/*
 * Flattens a secondary activity entity into a view model holding its type, family and sub-family
 * names and ids. The projection is exposed as an expression tree through ISelectMapper, so
 * whatever consumes it can inspect or translate it rather than only invoke it.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Dravotra.CreSus.Core.Models.Models.Entities;
using com.evrivo.lib.BlazorComponents.Models.Enums;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    namespace ActiviteSecondaireApi
    {
        /// <summary>
        /// Comporte des infos relatives aux familles et sous familles
        /// </summary>
        public class ActiviteSecondaireViewModel : ISelectMapper<ActiviteSecondaire, ActiviteSecondaireViewModel>
        {
            public string Id { get; set; }

            public string TypeName { get; set; }
            public string TypeId { get; set; }

            public string FamilleName { get; set; }
            public string FamilleId { get; set; }

            public string SousFamilleName { get; set; }
            public string SousFamilleId { get; set; }

            public EIconButtonState DeletedButton { get; set; }

            /// <summary>
            /// Both attributes keep Mapper out of JSON and data-contract serialization, so only the
            /// flat data properties are written.
            /// </summary>
            [JsonIgnore]
            [IgnoreDataMember]
            public Expression<Func<ActiviteSecondaire, ActiviteSecondaireViewModel>> Mapper
            {
                // Names come through the SousFamille, Famille and TypeFournisseur navigations.
                // DeletedButton is not assigned here and keeps its default value.
                get => activity => new ActiviteSecondaireViewModel()
                {
                    Id = activity.Id,
                    TypeName = activity.SousFamille.Famille.TypeFournisseur.Nom,
                    TypeId = activity.SousFamille.Famille.IdTypeFournisseur,
                    FamilleName = activity.SousFamille.Famille.Nom,
                    FamilleId = activity.SousFamille.FamilleId,
                    SousFamilleName = activity.SousFamille.Nom,
                    SousFamilleId = activity.SousFamilleId
                };
            }
        }
    }
}
