/*
 * Collects validation error messages. A response counts as valid exactly when no message has been
 * added, and ShowError joins all messages, one per line.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class CheckResponse
    {
        public bool Valid => !Errors.Any();
        public List<string> Errors { get; set; } = [];

        public void AddError(string error)
        {
            // Blank or whitespace-only messages are dropped, so they can never make Valid false.
            if (string.IsNullOrWhiteSpace(error))
            {
                return;
            }

            Errors.Add(error);
        }
        public string ShowError()
        {
            var stringBuilder = new StringBuilder();
            foreach (var error in Errors)
            {
                stringBuilder.AppendLine(error);
            }
            return stringBuilder.ToString();
        }
    }
}
