/*
 * Builds a filter entry from a user, with the user's Id as the value and its DisplayName as the
 * label.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class UserFilterListData : FilterListData<string>
{
	public UserFilterListData()
	{
	}

	public UserFilterListData(Utilisateur user)
	{
		this.Value = user.Id;
		this.DisplayName = user.DisplayName;
	}
}
