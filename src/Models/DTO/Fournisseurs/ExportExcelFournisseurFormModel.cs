/*
 * Flattens an Etablissement entity into string-only rows for a supplier Excel export.
 * ExportExcelFournisseurMapper.Build collects the document types required by the supplier's type
 * and family, removes duplicates by Id, and builds one row per type through the two-argument
 * constructor. That constructor first runs the Etablissement constructor for the shared supplier
 * columns, then fills the document columns. When no type applies, one row without document data is
 * produced. Multi-valued data such as secondary activities and contacts is packed into one cell as
 * newline-separated lines.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.Enum.Extents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dravotra.CreSus.Core.Models.Models.Dto.Fournisseurs
{
    public class ExportExcelFournisseurFormModel : IExportExcelFournisseurFormModel
    {
        public string? EtablissementPrincipal { get; set; }
        public string? Groupe { get; set; }
        public string? RaisonSociale { get; set; }
        public string? Adresse { get; set; }
        public string? AdresseComplement { get; set; }
        public string? CodePostal { get; set; }
        public string? Ville { get; set; }
        public string? Pays { get; set; }
        public string? Siren { get; set; }
        public string? Siret { get; set; }
        public string? FormeSociale { get; set; }
        public string? CapitalSocial { get; set; }
        public string? LocalisationRCS { get; set; }
        public string? NumeroOperis { get; set; }
        public string? NumeroEproc { get; set; }
        public string? TypeFournisseurDomaineActivitePrincipale { get; set; }
        public string? FamilleDomaineActivitePrincipale { get; set; }
        public string? SousFamilleDomaineActivitePrincipale { get; set; }
        public string? DomaineActivitesSecondaire { get; set; }
        public string? ConditionPaiement { get; set; }
        public string? TvaApplicable { get; set; }
        public string? Statut { get; set; }
        public string? Situation { get; set; }
        public string? Agence { get; set; }
        public string? Commentaire { get; set; }
        public string? ContactDocument { get; set; }
        public string? Signataire { get; set; }
        public string? NomDocument { get; set; }
        public string? DateChargementDocument { get; set; }
        public string? DateValiditeDocument { get; set; }
        public string? EtatDocument { get; set; }
        public string? EtatDemandeDocument { get; set; }
        public ExportExcelFournisseurFormModel()
        {

        }
        /// <summary>
        /// Copies the supplier's own columns. SousFamille, Famille, TypeFournisseur,
        /// ActiviteSecondaires, ContactEtablissementLinks and EtatEnvoiDocument are dereferenced
        /// without null checks, so they must be loaded before the call.
        /// </summary>
        public ExportExcelFournisseurFormModel(Etablissement e)
        {
            EtablissementPrincipal = e.Principal ? "oui" : "Non";
            Groupe = e.CodeGroupe;
            RaisonSociale = e.Nom;
            Adresse = e.Adresse;
            AdresseComplement = e.AdresseComplement;
            CodePostal = e.CodePostal;
            Ville = e.Ville;
            Pays = e.Pays;
            Siren = e.Siren;
            Siret = e.Siret;
            FormeSociale = e.FormeSociale?.Nom;
            // A null capital becomes "0". Otherwise the value is rounded to two decimals before
            // formatting, so 1234.567 gives "1234.57", with the decimal separator taken from the
            // current culture.
            CapitalSocial = Math.Round(e.CapitalSocial ?? 0, 2).ToString();
            LocalisationRCS = e.LocalisationRCS;
            NumeroOperis = e.NumOperis;
            NumeroEproc = e.NumEproc;

            TypeFournisseurDomaineActivitePrincipale = e.SousFamille.Famille.TypeFournisseur.Nom;
            FamilleDomaineActivitePrincipale = e.SousFamille.Famille.Nom;
            SousFamilleDomaineActivitePrincipale = e.SousFamille.Nom;
            StringBuilder builder = new StringBuilder();
            // Each secondary activity becomes one "type/famille/sous-famille" line. AppendLine
            // leaves a trailing newline, and an empty list gives "".
            e.ActiviteSecondaires.ForEach(s =>
            {
                builder.AppendLine($"{s.SousFamille.Famille.TypeFournisseur.Nom}/{s.SousFamille.Famille.Nom}/{s.SousFamille.Nom}");
            });
            DomaineActivitesSecondaire = builder.ToString();

            ConditionPaiement = e.ConditionPaiement?.Nom;
            TvaApplicable = e.TvaApplicable?.Nom;
            Statut = e.Statut.GetDescription();
            Situation = e.Situation?.Nom;
            Agence = e.Agence;
            Commentaire = e.Commentaire;

            builder = new StringBuilder();
            // Only contacts flagged as Signataire on the contact itself are kept. The
            // document-contact filter below reads its flag from the link instead.
            foreach (ContactEtablissementLink link in e.ContactEtablissementLinks.Where(l => l.Contact.Signataire))
            {
                builder.AppendLine($"{link.Contact.Nom} {link.Contact.Prenom}/{link.Contact.Fonction}/{link.Contact.Email}/{link.Contact.Telephone}");
            }
            Signataire = builder.ToString();

            builder = new StringBuilder();
            foreach (ContactEtablissementLink link in e.ContactEtablissementLinks.Where(l => l.ContactDocument))
            {
                builder.AppendLine($"{link.Contact.Nom} {link.Contact.Prenom}/{link.Contact.Fonction}/{link.Contact.Email}/{link.Contact.Telephone}");
            }
            ContactDocument = builder.ToString();

            EtatDemandeDocument = e.EtatEnvoiDocument.HasEnvoi ? "Demande effectué" : "Aucune demande";
        }


        /// <summary>
        /// Chaining to this(e) fills every supplier column first, so each document row repeats the
        /// full supplier data.
        /// </summary>
        public ExportExcelFournisseurFormModel(TypeDocument typeDocument, Etablissement e) : this(e)
        {
            // Takes the first linked document whose type matches. When none matches, link is null
            // and both date strings interpolate to "".
            DocumentEtablissementLink? link = e.Documents.FirstOrDefault(link => link.Document.TypeDocumentId == typeDocument.Id);
            NomDocument = typeDocument.Nom;
            DateValiditeDocument = $"{link?.Validite:dd/MM/yyyy}";
            DateChargementDocument = $"{link?.Chargement:dd/MM/yyyy}";

            // A missing document is reported as "Manquant" instead of a link status.
            EtatDocument = link == null ? "Manquant" : link.Statut.GetDescription();
        }

    }

    public static class ExportExcelFournisseurMapper
    {
        /// <summary>
        /// Returns a list of at least one row.
        /// </summary>
        public static IEnumerable<ExportExcelFournisseurFormModel> Build(Etablissement e)
        {
            List<ExportExcelFournisseurFormModel> result = new();
            List<TypeDocument> liste = new();
            // Required document types come from two sources, the supplier type and the family, so
            // the same type can appear twice.
            liste.AddRange(e.SousFamille.Famille.TypeFournisseur.TypeDocumentTypeFournisseurLinks.Select(link => link.TypeDocument));
            liste.AddRange(e.SousFamille.Famille.TypeDocumentFamilleLinks.Select(link => link.TypeDocument));
            IEnumerable<TypeDocument> typesDocument = new HashSet<TypeDocument>(liste);
            // The HashSet removes repeated instances and DistinctBy then merges distinct objects
            // that share the same Id, keeping one row per document type.
            typesDocument = typesDocument.DistinctBy(t => t.Id);
            // On génère une entée par typeDocument
            if (typesDocument.Any())
            {
                foreach (TypeDocument typeDocument in typesDocument)
                {
                    result.Add(new ExportExcelFournisseurFormModel(typeDocument, e));
                }
            }
            // Si aucun typeDocument, on génère une seule entrée
            else
            {
                // Without any required type, the supplier still gets one row, with NomDocument,
                // the dates and EtatDocument left null.
                result.Add(new ExportExcelFournisseurFormModel(e));
            }
            return result;
        }
    }
}
