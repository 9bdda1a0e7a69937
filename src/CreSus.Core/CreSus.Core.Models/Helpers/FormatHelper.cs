/*
 * Checks whether a trimmed order number matches one of three alphanumeric formats, and holds a
 * text describing those formats.
 */
using System;
using System.Text.RegularExpressions;

namespace Dravotra.CreSus.Core.Models.Helpers
{
    public static class FormatHelper
    {
        public const string DesciptionNumeroCommande = "* 10 caractère, commencant par C50\n* 25 caractères, commencant par CD ou 0";

        public static bool CheckNumeroCommande(string numeroCommande)
        {
            // Null or blank input fails at once. For example, " C50AB12345 " trims to C50 followed
            // by seven letters or digits, which is 10 characters in all, and matches.
            return !string.IsNullOrWhiteSpace(numeroCommande)
                && (Regex.Match(numeroCommande.Trim(), @"^C50([a-zA-Z]|\d){7}$").Success
                || Regex.Match(numeroCommande.Trim(), @"^CD([a-zA-Z]|\d){23}$").Success
                || Regex.Match(numeroCommande.Trim(), @"^0([a-zA-Z]|\d){24}$").Success);
        }
    }
}
