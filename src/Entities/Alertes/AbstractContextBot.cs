/*
 * Hashtag holder for a condition type; the constructor keeps the passed dictionary itself,
 * replacing the initial empty one.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public abstract class AbstractContextBot<T> where T : AbstractCondition
    {
        public Dictionary<string, string> hastags = new();

        public AbstractContextBot(Dictionary<string, string> hastags)
        {
            this.hastags = hastags;
        }
    }
}
