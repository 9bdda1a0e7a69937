/*
 * Collects, for each establishment document type, its validity date and whether each field has a
 * value, then detects and describes anomalies. HasProblemDocWithChamp and
 * BuildProblemDocWithChampMsg apply the same filter. Only documents with at least one field count,
 * and such a document is faulty when its validity is missing, earlier than today's UTC date, or
 * any of its fields lacks a value. The message lists the faulty documents sorted by type, with
 * each field and a cause, and ends by asking whether to continue generating the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dravotra.CreSus.Core.Models.Models.Dto.Etablissements
{
    public class InfosDocumentsEtablissement
    {
        /// <summary>
        /// The list starts empty, so HasProblemDocWithChamp returns false until items are added.
        /// </summary>
        public List<InfoItemDocumentEtablissement> InfoDocuments { get; set; } = new List<InfoItemDocumentEtablissement>();

        public bool HasProblemDocWithChamp()
        {
            if (!InfoDocuments.Any()) { return false; }
            // si tout les documents n'ont pas de champs on envoit pas de message
            if (InfoDocuments.All(i => !i.Champs.Any())) { return false; }
            // si des document avec des champs ont des champs vide ou des validité périmé, on envoit un message
            if (InfoDocuments.Where(i => i.Champs.Any()).Any(i => (i.Validite == null || (i.Validite < DateTime.UtcNow.Date) || i.Champs.Any(c => !c.HasValue))))
            {
                return true;
            }
            return false;
        }

        public string BuildProblemDocWithChampMsg()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Les documents suivants de l'établissement ont des anomalies :");
            foreach (var infoItem in InfoDocuments.Where(i => i.Champs.Any() && (i.Validite == null || (i.Validite < DateTime.UtcNow.Date) || i.Champs.Any(c => !c.HasValue))).OrderBy(i => i.TypeDocument))
            {
                builder.AppendLine($" - {infoItem.TypeDocument}.");
                foreach (var champ in infoItem.Champs)
                {
                    // The checks run in order and the last match wins: a missing document
                    // overrides an empty field, which overrides an expired date. A null Validite
                    // makes the date comparison false. A filled field on a valid document gets an
                    // empty cause.
                    string cause = "";
                    if (infoItem.Validite < DateTime.UtcNow.Date)
                    {
                        cause = "Document dépassé";
                    }
                    if (!champ.HasValue)
                    {
                        cause = "Champ non remplit";
                    }
                    if(infoItem.Validite == null)
                    {
                        cause = "Document manquant";
                    }

                    builder.AppendLine($" --- {champ.Description} ({champ.Hashtag}) : {cause}");
                }
            }
            builder.AppendLine();
            builder.AppendLine("Voulez-vous continuer la génération du document ?.");
            return builder.ToString();
        }
    }
    public class InfoItemDocumentEtablissement
    {
        public string TypeDocument { get; set; }
        public List<InfoChampDocumentEtablissement> Champs { get; set; } = new List<InfoChampDocumentEtablissement>();
        public DateTime? Validite { get; set; }
    }

    public class InfoChampDocumentEtablissement
    {
        public string Description { get; set; }
        public string Hashtag { get; set; }
        public bool HasValue { get; set; }
    }
}
