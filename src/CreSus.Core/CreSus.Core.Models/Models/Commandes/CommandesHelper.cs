using System;

namespace Dravotra.CreSus.Core.Models.Helpers
{
    public static class CommandesHelper
    {
        /// <summary>
        /// Compare deux valeurs avec une tolérance de 0.01.
        /// </summary>
        /// <param name="x">Premiere valeur</param>
        /// <param name="y">Seconde valeur</param>
        /// <returns>Vrai si identique (avec une erreur de 10^-2), Faux sinon</returns>
        public static bool IsAlmostEqual(double x, double y)
        {
            double diff = 0.01;

            return Math.Abs(x - y) <= diff;
        }

        public static bool IsMoreAndNotAlmostEqual(this double x, double y)
        {
            return !IsAlmostEqual(x, y) && x > y;
        }
    }
}
