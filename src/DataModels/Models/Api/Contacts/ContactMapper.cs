/*
 * Builds an expression that maps an Etablissement to a ContactsFormModel. The model holds the
 * establishment's Id and a list of contacts, each built from a contact link and the contact it
 * points to, for use as a query projection.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api.Contacts
{
    /// <summary>
    /// Mapper d'une <see cref="Etablissement"/> vers une <see cref="ContactsFormModel"/>
    /// </summary>
    public class ContactMapper : ISelectMapper<Etablissement, ContactsFormModel>
    {
        /// <summary>
        /// Expression du mapper
        /// </summary>
        public Expression<Func<Etablissement, ContactsFormModel>> Mapper
        {
            // Links marked Deleted are filtered out before projection, so removed contacts are
            // left out of the list. ContactDocument is read from the link itself, while every
            // other field comes from the linked contact.
            get
            {
                // Mapping
                return e => new ContactsFormModel
                {
                    Id = e.Id,
                    Contacts = e.ContactEtablissementLinks.Where(link => !link.Deleted).Select(link => new ContactFormModel()
                    {
                        Id = link.Contact.Id,
                        Nom = link.Contact.Nom,
                        Prenom = link.Contact.Prenom,
                        Fonction = link.Contact.Fonction,
                        Email = link.Contact.Email,
                        Telephone = link.Contact.Telephone,
                        ContactDocument = link.ContactDocument,
                        Signataire = link.Contact.Signataire
                    }).ToList()
                };
            }
        }

    }
}
