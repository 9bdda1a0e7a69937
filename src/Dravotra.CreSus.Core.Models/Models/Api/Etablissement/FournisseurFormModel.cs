/*
 * Carries a supplier edit form: main data, secondary activities, contacts and documents, plus
 * flags for changes and deletability.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Api.ActiviteSecondaireApi;
using Dravotra.CreSus.Core.Models.Models.Api.Contacts;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;

public class FournisseurFormModel : IValidable, Humbaba.Authorization.IResourceApiData
{
    public string? IdFournisseur { get; set; }

    [RequiredSubObject]
    public FournisseurDataFormModel DataFormModel { get; set; } = new();
    public List<ActiviteSecondaireViewModel> ActiviteSecondairesFormModel { get; set; } = new();
    public ContactsFormModel ContactsFormModel { get; set; } = new();
    public ListDocumentFournisseurFormModel DocumentFournisseurFormModel { get; set; } = new();

    /// <summary>
    /// The form's agence, read from DataFormModel each time, is the only resource identifier given
    /// for authorization.
    /// </summary>
    public string[] IResourceIdentifiers => new[] { DataFormModel.Agence };

    public bool Changed { get; set; }

    public bool CanBeDeleted { get; set; }
}
