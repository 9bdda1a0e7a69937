/*
 * Supplies the hashtags for supplier-status-change alerts: a static table maps each hashtag to its
 * help text, and GetSharpDatas turns a set of establishments into the values substituted for those
 * hashtags.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Classe de génération des Hastags utilisés dans le <see cref="ConditionChangementStatutFournisseur"/>
    /// </summary>
    public class ContextBotConditionChangementStatutFournisseur : AbstractContextBot<ConditionChangementStatutFournisseur>

    {
        public ContextBotConditionChangementStatutFournisseur() : base(Values)
        {
        }

        public static Dictionary<string, List<string>> GetSharpDatas(IEnumerable<Etablissement> etablissements)
        {
            var data = new Dictionary<string, List<string>>();

            // Only the #listefournisseurs key is filled, so a hashtag added to Values without a
            // branch here is absent from the result.
            foreach (var item in Values)
            {
                if (item.Key == "#listefournisseurs")
                {
                    data[item.Key] = GetFournisseurValues(etablissements);
                }
            }

            return data;
        }

        private static List<string> GetFournisseurValues(IEnumerable<Etablissement> etablissements)
        {
            // A null sequence gives an empty list; a null establishment name becomes an empty
            // string, e.g. names "A" and null give ["A", ""].
            if (etablissements == null)
            {
                return new();
            }

            List<string> value = new();
            foreach (var etablissement in etablissements)
            {
                value.Add(etablissement.Nom ?? "");
            }
            return value;

        }
        public static Dictionary<string, string> Values = new()
        { 
            { "#listefournisseurs","Affiche : Le nom du fournisseur.\r\nExemple de ligne: Société Alpha."
} };
    }
}
