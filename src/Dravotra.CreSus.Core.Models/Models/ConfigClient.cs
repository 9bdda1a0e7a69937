namespace Dravotra.CreSus.Core.Models.Models
{
    /// <summary>
    /// Information de congifuration qui seront envoyé au client
    /// </summary>
    public class ConfigClient
    {
        /// <summary>
        /// Url du portail Dravotra
        /// </summary>
        public string DravotraPortailUrl { get; set; }
    }
}
