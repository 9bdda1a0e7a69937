namespace Dravotra.CreSus.Core.Models.Models
{
    // Objet que ValidatorExtensions.TryValidate peut valider (attributs et sous-objets [RequiredSubObject])
    public interface IValidable
    {
    }
}
