/*
 * Declares the hashtags usable in messages for the report-creation alert and computes their values
 * for one PvRecette. Values maps each hashtag to its help text and is handed to the base class.
 * GetSharpDatas walks the same keys and returns, for each hashtag, the strings to substitute for
 * it.
 */
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;

namespace Dravotra.CreSus.Core.Models.Models.Entities.Alertes;

public class ContextBotConditionCreationPvRecette: AbstractContextBot<ConditionCreationPvRecette>
{
    public static Dictionary<string, string> Values = new()
    {
        {
            "#commandes", "Affiche : Le ou les numéros de commandes.\r\nExemple de ligne: CD04754230500012CST00001."
        },
        {
            "#createur", "Affiche : Le nom du créateur du pv de recette.\r\nExemple : Jean Dupont."
        }
    };

    public ContextBotConditionCreationPvRecette() : base(Values)
    {
    }

    public static Dictionary<string, List<string>> GetSharpDatas(PvRecette pvRecette)
    {
        var res = new Dictionary<string, List<string>>();

        // Only keys that have a case below get an entry, so a hashtag added to Values without a
        // matching case is left out of the result.
        foreach (var value in Values)
        {
            switch (value.Key)
            {
                case "#commandes":
                    res[value.Key] = GetCommandes(pvRecette);
                    break;
                case "#createur":
                    res[value.Key] = GetCreateur(pvRecette);
                    break;
            }
        }
        return res;
    }

    private static List<string> GetCommandes(PvRecette pvRecette)
    {
        var res = new List<string>();

        foreach (var pvRecetteCommandeLink in pvRecette.PvRecetteCommandeLinks)
        {
            // Every link must have its Commande loaded. A null Numero becomes an empty string, so
            // each link still yields one entry.
            res.Add(pvRecetteCommandeLink.Commande!.Numero ?? "");
        }

        return res;
    }

    private static List<string> GetCreateur(PvRecette pvRecette)
    {
        // Createur must be loaded. The result is always a single-element list.
        return [pvRecette.Createur!.DisplayName];
    }
}
