/*
 * Carries one supplier contact's name, first name, role, email and phone as strings; each starts
 * null despite its non-nullable type until set.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs
{
    public class ContactViewModel
    {
        public string Nom { get; set; } = null!;

        public string Prenom { get; set; } = null!;

        public string Fonction { get; set; } = null!;

        public string Email { get; set; } = null!;

        public string Telephone { get; set; } = null!;
    }
}
