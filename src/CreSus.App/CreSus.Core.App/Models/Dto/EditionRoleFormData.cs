/*
 * Holds the data for editing one user's CreSus role within a single agency. The Mapper expression
 * projects a Utilisateur into this form, with MapperContext standing for the agency id. It picks
 * the role held for that agency, the role held for the user's main agency, the threshold from the
 * matching agency link, and the agencies where the user holds the role named by
 * RAcheteurLocalCreSus. IResourceIdentifiers then exposes that agency id, and IsEditRolePrincipal
 * compares it with the main agency.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.Utilisateurs.Models.Roles.CreSus;
using Humbaba.Authorization;
using Nabu.Data.Models;
using Nabu.Data.Querying;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class EditionRoleFormData : ISelectMapperWithContext<Utilisateur, EditionRoleFormData, string>, IResourceApiData
    {
        public string? IdUser { get; set; }
        public string Identifiant { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string Role { get; set; }
        public string? RolePrincipale { get; set; }
        public string IdAgencePrincipal { get; set; }
        public string? IdAgence { get; set; }
        [JsonIgnore()]
        [IgnoreDataMember]
        public Expression<Func<Utilisateur, EditionRoleFormData>> Mapper
        {
            get
            {
                // The lambda reads MapperContext from this instance, so it must be set before the
                // query runs. Each First call expects a matching role or agency link for the user.
                return u => new()
                {
                    IdUser = u.Id,
                    Identifiant = u.Identifiant,
                    Role = u.Roles.Where(r => r.ResourceValueIdentity == MapperContext && r.Tool == EDravotraTool.CreSus).Select(x => x.IdentityName).First(),
                    RolePrincipale = u.Roles.Where(r => r.Tool == EDravotraTool.CreSus && r.ResourceValueIdentity == u.Agence).Select(x => x.IdentityName).First(),
                    Nom = u.Nom,
                    Prenom = u.Prenom,
                    Seuil = u.UserAgenceLinks.Where(r => r.IdAgence == MapperContext).Select(r => r.Seuil).First(),
                    IdAgencePrincipal = u.Agence,
                    IdAgence = MapperContext,
                    EnabledAgenceId = u.Roles.Where(r => r.Tool == EDravotraTool.CreSus && r.IdentityName == new RAcheteurLocalCreSus().IdentityName).Select(r => r.ResourceValueIdentity).ToList()
                };
            }
        }
        /// <summary>
        /// Holds the agency id that the Mapper filters roles and agency links by, and that it
        /// copies into IdAgence.
        /// </summary>
        public string? MapperContext { get; set; } = default!;
        public string[] IResourceIdentifiers => new string[] { IdAgence! };
        /// <summary>
        /// Example: a main agency of A1 with IdAgence A1 gives true, while IdAgence A2 gives false.
        /// </summary>
        public bool IsEditRolePrincipal() => IdAgencePrincipal == IdAgence;

        public double? Seuil { get; set; } = 0;
        public List<string>? EnabledAgenceId { get; set; } = new();
    }

}
