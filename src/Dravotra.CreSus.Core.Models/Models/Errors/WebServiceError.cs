/*
 * Plain carrier for an HTTP error: a status code plus title, message and detail texts.
 */
namespace Dravotra.CreSus.Core.Models.Models.Errors
{
    public class WebServiceError
    {
        public int StatusCode { get; set; }
        public string? Titre { get; set; }
        public string? Message { get; set; }
        public string? Detail { get; set; }

        /// <summary>
        /// The empty constructor leaves StatusCode at 0 and all three texts null.
        /// </summary>
        public WebServiceError()
        {
        }

        public WebServiceError(int statusCode, string titre, string message, string detail)
        {
            StatusCode = statusCode;
            Titre = titre;
            Message = message;
            Detail = detail;
        }
    }
}
