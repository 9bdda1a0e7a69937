/*
 * Pairs an id with establishment form models; the list starts empty rather than null.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs
{
    public class EditionEtablissementsFormModel
    {
        public string Id { get; set; }
        public List<FournisseurFormModel> Etablissements { get; set; } = new();
    }
}
