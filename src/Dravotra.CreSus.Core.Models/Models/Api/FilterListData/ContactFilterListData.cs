/*
 * Builds a filter-list entry from a Contact whose Value is a new RepresentantFormModel filled from
 * the contact's fields, so changing that model leaves the Contact untouched. Fonction maps to
 * Poste, and DisplayName reuses the contact's DisplayName.
 */
using Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.FilterListData;

public class ContactFilterListData : FilterListData<ContratSousTraitanceFormModel.RepresentantFormModel>
{
    public ContactFilterListData()
    {
    }

    public ContactFilterListData(Contact contact)
    {
        Value = new ContratSousTraitanceFormModel.RepresentantFormModel
        {
            Id = contact.Id,
            Nom = contact.Nom,
            Prenom = contact.Prenom,
            Email = contact.Email,
            Poste = contact.Fonction,
            Telephone = contact.Telephone,
        };
        DisplayName = contact.DisplayName;
    }
}
