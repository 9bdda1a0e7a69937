/*
 * Listing filter with a flag for showing disabled entries and lists of agency, service and Tdb
 * identifiers, each empty rather than null by default.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class DtoFilter
    {
        public bool ShowDisabled { get; set; }
        public IEnumerable<string> IdAgences { get; set; } = Array.Empty<string>();
        public IEnumerable<string> IdServices { get; set; } = Array.Empty<string>();
        public IEnumerable<string> IdTdbs { get; set; } = Array.Empty<string>();
    }
}
