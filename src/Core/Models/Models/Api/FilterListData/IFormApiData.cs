/*
 * Requires any implementing form data type to expose a settable string identifier.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public interface IFormApiData
    {
        public string Id { get; set; }
    }
}
