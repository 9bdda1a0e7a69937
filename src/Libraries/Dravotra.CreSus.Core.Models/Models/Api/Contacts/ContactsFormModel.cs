/*
 * Groups contact models under one Id. The Contacts list starts as an empty list rather than null.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Humbaba.Authorization;

namespace Dravotra.CreSus.Core.Models.Models.Api.Contacts;

public class ContactsFormModel
{
    public string Id { get; set; }
    public List<ContactFormModel> Contacts { get; set; } = new();
}
