/*
 * Sync record pairing a portal role with an agency and service id, an enabled flag and its
 * dashboard users, initialised empty.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Synchros
{
    public class SynchroRoleAgence
    {
        public string IdService {  get; set; }

        public string RolePortail {  get; set; }

        public string Agence { get; set; }
        public bool Enabled { get; set; }

        public List<TableauDeBordUser> TableauDeBordUsers { get; set; } = new List<TableauDeBordUser>();
    }
}
