/*
 * Entity for an order attached to a PvRecette through PvRecetteId, holding two double amounts and
 * handing its name and creator to AbstractEntityAchat.
 */
using Dravotra.CreSus.Core.Models.Helpers;

namespace Dravotra.CreSus.Core.Models.Models.Entities.PVRecette
{
    public class PvRecetteCommande_legacy : AbstractEntityAchat
    {
        public string PvRecetteId { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("PvRecetteId")]
        public PvRecette PvRecette { get; set; }
        

        public double Montant { get; set; }
        public double MontantTotal { get; set; }
        /// <summary>
        /// Gives the base a null name and creator so instances can be created without arguments.
        /// </summary>
        public PvRecetteCommande_legacy() : base(null, null)
        {
        }

        public PvRecetteCommande_legacy(string nom, Utilisateur createur) : base(nom, createur)
        {
        }
    }
}
