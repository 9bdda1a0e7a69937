/*
 * Carries the export form's input, the selected agence ids and a start/end period, checked through
 * data annotation attributes, plus a flat record of text and numeric fields for exported rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    public class ExportGLXFormModel : IValidable
    {
        [Required(ErrorMessage = "Au moins une agence doit être sélectionné")]
        [MinLength(1, ErrorMessage = "Au moins une agence doit être sélectionné")]
        public IEnumerable<string> AgenceIds { get; set; }
        /// <summary>
        /// Turns the period check into a Required check: when End is earlier than Start this yields
        /// null, so validation fails with this message; equal or later dates yield true.
        /// </summary>
        [Required(ErrorMessage = "Le début de la période ne peut pas être supérieur à la fin")]
        public bool? ControlPeriode => End < Start ? null : true;
        /// <summary>
        /// Start is initialised before End, so a fresh form passes the period check.
        /// </summary>
        [Required(ErrorMessage = "La date de début est manquante")]
        public DateTime Start { get; set; } = DateTime.Now;
        [Required(ErrorMessage = "La date de fin est manquante")]
        public DateTime End { get; set; } = DateTime.Now;
    }
    public class ExportGLXDataExcel
    {
        public string Entite { get; set; }
        public string NumAffaire { get; set; }
        public double MontantCumule { get; set; }
        public double MontantTotal { get; set; }
        public string Description { get; set; }
        public int NumberPVR { get; set; }
        public string NumCommande { get; set; }
        public string FournisseurInfo { get; set; }
        public string Proprietaire { get; set; }
    }
}
