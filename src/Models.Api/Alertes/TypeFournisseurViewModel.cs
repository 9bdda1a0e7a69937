/*
 * Flat view of a supplier type. The entity constructor copies Id and Nom, and the empty
 * constructor leaves both unset.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.Alertes;

public class TypeFournisseurViewModel
{
    public string Id { get; set; }
    public string TypeFournisseur { get; set; }

    public TypeFournisseurViewModel()
    {
    }

    public TypeFournisseurViewModel(TypeFournisseur t)
    {
        Id = t.Id;
        TypeFournisseur = t.Nom;
    }
}
