/*
 * Describes a client row for display. Its Mapper supplies an expression tree that turns a Client
 * entity into this shape, so a query can select only these fields instead of loading the whole
 * entity.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.Clients
{
    public class ClientViewModel : ISelectMapper<Client, ClientViewModel>
    {
        public string Id { get; set; }

        public string Nom { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Filled from the entity's AgenceOrigine, and Createur from CreateurName; these are the
        /// same fields the client filter sorts on under "Agence" and "Createur".
        /// </summary>
        public string Agence { get; set; }

        public string Createur { get; set; }

        public bool Active { get; set; }

        public bool IsShown { get; set; }

        /// <inheritdoc/>
        [JsonIgnore, IgnoreDataMember]
        public Expression<Func<Client, ClientViewModel>> Mapper
        {
            get
            {
                return c => new ClientViewModel()
                {
                    Id = c.Id,
                    Nom = c.Nom,
                    Description = c.Description,
                    Agence = c.AgenceOrigine,
                    Createur = c.CreateurName,
                    Active = c.Active,
                    IsShown = c.IsShown
                };
            }
        }

    }
}
