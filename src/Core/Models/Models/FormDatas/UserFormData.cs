/*
 * Builds a flat, editable view of a user from the Utilisateur entity by copying its scalar fields
 * and turning the JSON-stored dashboard list into a List<string>. The parameterless constructor
 * keeps the defaults: Seuil 0, ServiceName empty and TableauDeBords null.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Entities = Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.FormDatas
{
    public class UserFormData
    {
        public UserFormData()
        {
        }
        public UserFormData(Entities.Utilisateur utilisateur)
        {
            Id = utilisateur.Id;
            Identifiant = utilisateur.Identifiant;
            ServiceId = utilisateur.ServiceId;
            Role = utilisateur.Role;
            Nom = utilisateur.Nom;
            Prenom = utilisateur.Prenom;
            Seuil = utilisateur.Seuil;
            Agence = utilisateur.Agence;
            // A null or empty TableauDeBordJson gives an empty list and skips deserialization; a
            // JSON array such as ["a","b"] gives two entries.
            IEnumerable<string> tableauxDeBord = string.IsNullOrEmpty(utilisateur.TableauDeBordJson) ?
                        new List<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(utilisateur.TableauDeBordJson);
            TableauDeBords = tableauxDeBord.ToList();
        }

        public string Id { get; set; }
        public string Identifiant { get; set; }
        public string ServiceId { get; set; }

        public ERoleCreSus Role { get; set; }

        public double? Seuil { get; set; } = 0;
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public List<string> TableauDeBords { get; set; }
        /// <summary>
        /// Neither constructor assigns ServiceName, so it stays empty until a caller sets it.
        /// </summary>
        public string ServiceName { get; set; } = "";
        public string Agence { get; set; }
    }
}
