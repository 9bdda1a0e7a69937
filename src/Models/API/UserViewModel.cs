/*
 * Flat user data returned by the API. UserMapper fills every property except Role.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public class UserViewModel
    {
        public string Id { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public string Email { get; set; }
        public string Agence { get; set; }
        public string Role { get; set; }
    }
}
