/*
 * Url joins BaseUrl and Id directly and adds no separator between them.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class LienPortailFournisseur
    {
        public string BaseUrl { get; set; }

        public string Id { get; set; }

        public string Url => BaseUrl + Id;

        
    }

}
