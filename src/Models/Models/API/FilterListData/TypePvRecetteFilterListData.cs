/*
 * Builds a filter entry that holds an ETypePVRecette member itself as the value and labels it with
 * that member's description text.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;
using Hydra.Enum.Extents;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TypePvRecetteFilterListData : FilterListData<ETypePVRecette>
{
	public TypePvRecetteFilterListData()
	{
	}

	public TypePvRecetteFilterListData(ETypePVRecette type)
	{
		Value = type;
		DisplayName = type.GetDescription();
	}
}
