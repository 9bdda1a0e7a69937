/*
 * Builds the hashtag data for the supplier-evaluation alert condition. The static Values map pairs
 * each hashtag with its help text and is passed to the base class. GetSharpDatas turns a set of
 * acceptance reports into one text line per report under the "#listePVfournisseurs" key.
 */
namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Classe de génération des Hastags utilisés dans le <see cref="ConditionEvaluation"/>
    /// </summary>
    public class ContextBotConditionEvaluation : AbstractContextBot<ConditionEvaluation>
    {
        public ContextBotConditionEvaluation() : base(Values)
        {
        }

        /// <summary>
        /// A null report set gives an empty list under the key rather than a missing key.
        /// </summary>
        public static Dictionary<string, List<string>> GetSharpDatas(IEnumerable<PvRecette> pvRecettes)
        {
            var data = new Dictionary<string, List<string>>();

            foreach (var item in Values)
            {
                if (item.Key == "#listePVfournisseurs")
                {
                    data[item.Key] = GetPVRecetteValues(pvRecettes);
                }
            }

            return data;
        }

        private static List<string> GetPVRecetteValues(IEnumerable<PvRecette> pvRecettes)
        {
            if (pvRecettes == null)
            {
                return new();
            }

            List<string> value = new();
            foreach (var pvRecette in pvRecettes)
            {
                // Createur may be null, which leaves the trailing name empty, but Etablissement
                // must be loaded. ExamenTravaux is written day/month/year, e.g. "27/03/2024".
                value.Add($"{pvRecette.Etablissement.Nom}, n°{pvRecette.FormatedNumero}, en date du {pvRecette.ExamenTravaux.ToString("dd/MM/yyyy")}, réalisé par {pvRecette.Createur?.DisplayName}");
            }
            return value;
        }

        public static Dictionary<string, string> Values = new()
        {
            {"#listePVfournisseurs","Affiche : les informations des PV concernés (fournisseur, numéro de pv, date de réalisation des travaux, créateur)  \r\nExemple de ligne: Société Beta, n° PV-04654-001, en date du 27/03/2024, réalisé par John Doe."
}
        };
    }
}
