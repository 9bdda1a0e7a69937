/*
 * Builds the hashtag data for the subcontracting-contract status-change alert condition. The
 * static Values map pairs each hashtag with its help text and is handed to the base class.
 * GetSharpDatas turns a set of contracts into one text line per contract under the
 * "#listecontrats" key.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Classe de génération des Hastags utilisés dans le <see cref="ConditionChangementStatutContratSousTraitance"/>
    /// </summary>
    public class ContextBotConditionChangementStatutContratSousTraitance : AbstractContextBot<ConditionChangementStatutContratSousTraitance>
    {
        public ContextBotConditionChangementStatutContratSousTraitance() : base(Values)
        {
        }

        /// <summary>
        /// Only keys in Values that match a handled name get an entry, so a key added to Values
        /// without a matching branch yields no data.
        /// </summary>
        public static Dictionary<string, List<string>> GetSharpDatas(IEnumerable<ContratSousTraitance> contratSousTraitances)
        {
            var data = new Dictionary<string, List<string>>();

            foreach (var item in Values)
            {
                if (item.Key == "#listecontrats")
                {
                    data[item.Key] = GetContratValues(contratSousTraitances);
                }
            }

            return data;
        }

        private static List<string> GetContratValues(IEnumerable<ContratSousTraitance> contratSousTraitances)
        {
            if (contratSousTraitances == null)
            {
                return new();
            }

            List<string> value = new();
            foreach (var contrat in contratSousTraitances)
            {
                // For a contract numbered 001 whose supplier is Société Alpha, this adds "001 -
                // Société Alpha". Etablissement must already be loaded.
                value.Add(contrat.Numero + " - " + contrat.Etablissement.Nom);
            }
            return value;

        }
        public static Dictionary<string, string> Values = new()
        {
            {"#listecontrats","Affiche : Le numéro du contrat - le nom du fournisseur.\r\nExemple de ligne: 001 - Société Alpha." }
        };
    }
}
