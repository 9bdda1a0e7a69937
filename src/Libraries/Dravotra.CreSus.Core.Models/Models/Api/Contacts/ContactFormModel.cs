/*
 * Holds one contact submitted through the API. Nom, Prenom, Email and Telephone carry Required
 * attributes with French messages, while Id, Fonction and the two boolean flags have no validation
 * attribute.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Api.Contacts;
public class ContactFormModel : IValidable
{
    public string Id { get; set; }

    [Required(ErrorMessage = "Le nom est manquant")]
    public string Nom { get; set; }

    [Required(ErrorMessage = "Le prénom est manquant")]
    public string Prenom { get; set; }

    public string Fonction { get; set; }

    [Required(ErrorMessage = "L'email est manquant")]
    public string Email { get; set; }

    [Required(ErrorMessage = "Le numéro de téléphone est manquant")]
    public string Telephone { get; set; }

    public bool ContactDocument { get; set; }
    public bool Signataire { get; set; }
}
