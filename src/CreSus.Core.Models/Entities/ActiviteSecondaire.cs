/*
 * Secondary-activity record linking one establishment to one sub-family by foreign key, with name,
 * creator and flags inherited from the purchasing base.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public class ActiviteSecondaire : AbstractEntityAchat
    {
        public string EtablissementId { get; set; }

        [ForeignKey("EtablissementId")]
        public Etablissement Etablissement { get; set; }

        public string SousFamilleId { get; set; }

        [ForeignKey("SousFamilleId")]
        public SousFamille SousFamille { get; set; }

        /// <remarks>For EF</remarks>
        public ActiviteSecondaire() : base(null, null) { }

        /// <summary>
        /// Sets only the name and creator data; EtablissementId and SousFamilleId must be assigned
        /// afterwards.
        /// </summary>
        public ActiviteSecondaire(string nom, Utilisateur createur) : base(nom, createur) { }
    }
}
