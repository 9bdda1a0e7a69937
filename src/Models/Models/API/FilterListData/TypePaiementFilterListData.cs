/*
 * Wraps a payment type as a filter list entry: its Id becomes the value and its Nom the label.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
 

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class TypePaiementFilterListData : FilterListData<string>
{
	public TypePaiementFilterListData()
	{
	}

	public TypePaiementFilterListData(TypeDePaiement typeDePaiement)
	{
		Value = typeDePaiement.Id;
		DisplayName = typeDePaiement.Nom;
	}
}
