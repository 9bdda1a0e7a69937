/*
 * Summarises the sending state of a supplier document request from an optional request entity plus
 * a separately supplied expiry date.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs
{
    public class EtatEnvoiDocumentViewModel
    {
        public EtatEnvoiDocumentViewModel()
        {

        }
        /// <summary>
        /// A null request is allowed: HasEnvoi becomes false, DateCreation null, Demandeur
        /// "Inconnu" and the type Inconnu, while DateExpiration is still taken from the argument.
        /// </summary>
        public EtatEnvoiDocumentViewModel(DemandeDocumentFournisseur demandeDocumentFournisseur, DateTime? dateExpiration)
        {
            HasEnvoi = demandeDocumentFournisseur is not null;
            DateCreation = demandeDocumentFournisseur?.Creation;
            DateExpiration = dateExpiration;
            // Manual requests show the creator's display name and alert requests the alert origin;
            // any other type, or a null request whose null type falls to the discard, gives
            // "Inconnu".
            Demandeur = demandeDocumentFournisseur?.TypeDemandeDocument switch
            {
                ETypeDemandeDocument.Manuelle => demandeDocumentFournisseur?.Createur?.DisplayName,
                ETypeDemandeDocument.Alerte => demandeDocumentFournisseur?.AlerteOrigin,
                _ => "Inconnu"
            };
            TypeDemandeDocument = demandeDocumentFournisseur?.TypeDemandeDocument ?? ETypeDemandeDocument.Inconnu;
        }

        public bool HasEnvoi { get; set; }
        public DateTime? DateCreation { get; set; }
        public DateTime? DateExpiration { get; set; }
        public string Demandeur { get; set; }
        public ETypeDemandeDocument TypeDemandeDocument { get; set; }
    }
}
