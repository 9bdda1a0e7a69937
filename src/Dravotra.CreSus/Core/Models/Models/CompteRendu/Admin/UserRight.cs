/*
 * Holds a user's rights, roles, agency and dashboard ids, with a check for whether a given right
 * is present.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravotra.CreSus.Core.Models.Models
{
    public class UserRight
    {
        public string Id { get; set; }
        public List<EDroitCreSus> Droits { get; set; } = new();
        public string Agence { get; set; }
        public string DisplayName { get; set; }
        public string Identifiant { get; set; }
        public bool IsConnected { get; set; }
        public ERoleCreSus RoleAchat { get; set; }
        public List<string> IdsTableauDeBord { get; set; } = new();

        /// <summary>
        /// The as-cast turns any Enum that is not an EDroitCreSus into null, which equals no list
        /// entry, so such a value or a null argument returns false.
        /// </summary>
        public bool HasRight(Enum droit)
        {
            return Droits.Any(d => d == (droit as EDroitCreSus?));
        }

        public ERolePortail RolePortail { get; set; }
    }
}
