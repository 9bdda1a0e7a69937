/*
 * Builds a filter-list entry from a user, using the user's Id as the value and DisplayName as the
 * shown text.
 */
using Utilisateur = Dravotra.CreSus.Core.Models.Models.Entities.Utilisateur;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData
{
    public class UserByRoleFilterListData : FilterListData<string>
    {
        public UserByRoleFilterListData()
        {
        }

        /// <summary>
        /// Reads user directly, so a null user throws here.
        /// </summary>
        public UserByRoleFilterListData(Utilisateur user)
        {
            Value = user.Id;
            DisplayName = user.DisplayName;
        }
    }
}
