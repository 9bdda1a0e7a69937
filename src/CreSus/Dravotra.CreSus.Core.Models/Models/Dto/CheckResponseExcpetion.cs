/*
 * Exception that carries only a message, which is passed unchanged to the base Exception.
 */
namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class CheckResponseExcpetion : Exception
    {
        public CheckResponseExcpetion(string message) : base(message)
        {
        }
    }
}
