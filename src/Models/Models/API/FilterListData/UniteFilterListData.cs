/*
 * Builds a filter entry from a unit by copying its Id and Nom into a new UniteFormData value.
 */
using static Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance.PosteFormModel;
using Dravotra.CreSus.Core.Models.Models.Entities;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class UniteFilterListData : FilterListData<UniteFormData>
{
	public UniteFilterListData()
	{
	}

	public UniteFilterListData(Unite unite)
	{
		Value = new UniteFormData
		{
			Id = unite.Id,
			Name = unite.Nom
		};
		// Nom serves both as this label and as the value's Name, so the two always match for
		// entries built here.
		DisplayName = unite.Nom;
	}
}
