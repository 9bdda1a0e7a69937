/*
 * Flattens a subcontracting contract into text fields for export, together with a second
 * projection that reads agency and dashboard names and ids from TdbServiceAgenceEntity.
 * ExportCSTMapper fills most fields straight from the contract and its related entities. It copies
 * only the ids of the entity, the dashboard and the billing BU, and leaves their display names
 * empty, so ExportCSTInfoCompl rows are a separate source of agency and dashboard names. Dates
 * leave the mapper already formatted as text.
 */
using Nabu.Data.Querying;
using System;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Dto
{
    /// <summary>
    /// Every date is a preformatted string, and only TotalCommande keeps a numeric type.
    /// </summary>
    public class ExportCSTFormModel : IExportCSTFormModel
    {
        public string? Entite { get; set; }
        public string? EntiteId { get; set; }
        public string NumeroFicheAchat { get; set; }
        public string? TableauDeBord { get; set; }
        public string? TableauDeBordId { get; set; }
        public string Etablissement { get; set; }
        public string? Client { get; set; }
        public string? ContratClient { get; set; }
        public string? CommandeClient { get; set; }
        public string Demandeur { get; set; }
        public string? NumeroAffaire { get; set; }
        public string NaturePrestation { get; set; }
        public string DateDebut { get; set; }
        public string DateFin { get; set; }
        public string? AdresseTravaux { get; set; }
        public string? CodePostalTravaux { get; set; }
        public string? VilleTravaux { get; set; }
        public string? CodeSiteNomSite { get; set; }
        public string? DescriptifTravaux { get; set; }
        public string? NomRepresentant { get; set; }
        public string? PrenomRepresentant { get; set; }
        public string? EmailRepresentant { get; set; }
        public string? PosteRepresentant { get; set; }
        public string? TelephoneRepresentant { get; set; }
        public string NumeroDevis { get; set; }
        public string PenalitesRetard { get; set; }
        public string ModePaiement { get; set; }
        public string? TVAApplicable { get; set; }
        public string TypePaiement { get; set; }
        public string NumeroCommande { get; set; }
        public string DateEditionDevis { get; set; }
        public string BUFacturation { get; set; }
        public string BUFacturationId { get; set; }
        public string NumeroBU { get; set; }
        public string NomBU { get; set; }
        public double? TotalCommande { get; set; }
        public string AdresseFacturation { get; set; }
        public string? Adresse1 { get; set; }
        public string? Adresse2 { get; set; }
        public string? CodePostal { get; set; }
        public string? Ville { get; set; }
    }
    public class ExportCSTMapper : ISelectMapper<Entities.ContratSousTraitance, ExportCSTFormModel>
    {
        /// <summary>
        /// Client takes ClientName when it is not null and otherwise falls back to the related
        /// Client's Nom; ContratClient follows the same rule with ModelContratName and
        /// ModelContrat. Lookup fields such as NaturePrestation, PenalitesRetard, ModePaiement,
        /// TVAApplicable and TypePaiement come from the Nom of the related entity. The three dates
        /// are rendered as dd/MM/yyyy, meaning a two-digit day, a two-digit month and a four-digit
        /// year. Entite, TableauDeBord and BUFacturation stay unset here. AdresseFacturation
        /// receives the same value as BUFacturationId, the agency id of the billing address.
        /// </summary>
        public Expression<Func<Entities.ContratSousTraitance, ExportCSTFormModel>> Mapper => cst => new ExportCSTFormModel()
        {
            EntiteId = cst.AgenceEntite,
            TableauDeBordId = cst.IdTableauDeBord,
            BUFacturationId = cst.AgenceAdresseDeFacturation,
            NumeroFicheAchat = cst.NumeroFicheAchat,
            Etablissement = cst.EtablissementSecondaire.DisplayName,
            Client = cst.ClientName ?? cst.Client.Nom,
            ContratClient = cst.ModelContratName ?? cst.ModelContrat.Name,
            CommandeClient = cst.CommandeClient,
            Demandeur = cst.Createur.DisplayName,
            NumeroAffaire = cst.NumAffaire,
            NaturePrestation = cst.NaturePrestation.Nom,
            DateDebut = $"{cst.DateDebut:dd/MM/yyyy}",
            DateFin = $"{cst.DateFin:dd/MM/yyyy}",
            AdresseTravaux = cst.NumeroVoieTravaux,
            CodePostalTravaux = cst.CodePostalAdresseTravaux,
            VilleTravaux = cst.VilleAdresseTravaux,
            CodeSiteNomSite = cst.CodeSite,
            DescriptifTravaux = cst.DescriptifTravaux,
            NomRepresentant = cst.NomRepresentant,
            PrenomRepresentant = cst.PrenomRepresentant,
            EmailRepresentant = cst.EmailRepresentant,
            PosteRepresentant = cst.PosteRepresentant,
            TelephoneRepresentant = cst.TelephoneRepresentant,
            NumeroDevis = cst.NumeroDevis,
            PenalitesRetard = cst.PenaliteDeRetard.Nom,
            ModePaiement = cst.ModeDePaiement.Nom,
            TVAApplicable = cst.TvaApplicable.Nom,
            TypePaiement = cst.TypeDePaiement.Nom,
            NumeroCommande = cst.NumeroDeCommande,
            DateEditionDevis = $"{cst.DateEditionDevis:dd/MM/yyyy}",
            NumeroBU = cst.NumeroBuAdresseDeFacturation,
            NomBU = cst.NomBuAdresseDeFacturation,
            TotalCommande = cst.TotalCommande,
            AdresseFacturation = cst.AgenceAdresseDeFacturation,
            Adresse1 = cst.Adresse1AdresseDeFacturation,
            Adresse2 = cst.Adresse2AdresseDeFacturation,
            CodePostal = cst.CodePostalAdresseDeFacturation,
            Ville = cst.VilleAdresseDeFacturation
        };
    }
    /// <summary>
    /// Pairs an agency and a dashboard, each by name and id, as read from one
    /// TdbServiceAgenceEntity row.
    /// </summary>
    public class ExportCSTInfoCompl
    {
        public string? AgenceName { get; set; }
        public string? AgenceId { get; set; }
        public string? TdbName { get; set; }
        public string? TdbId { get; set; }

    }
    /// <summary>
    /// Copies four columns one-to-one. AgenceName takes IdentifiantAgence rather than a display
    /// name.
    /// </summary>
    public class ExportCSTInfoComplMapper : ISelectMapper<Synchronisation.Abstractions.Models.Entities.TdbServiceAgenceEntity, ExportCSTInfoCompl>
    {
        public Expression<Func<Synchronisation.Abstractions.Models.Entities.TdbServiceAgenceEntity, ExportCSTInfoCompl>> Mapper => tsa => new ExportCSTInfoCompl()
        {
            AgenceName = tsa.IdentifiantAgence,
            AgenceId = tsa.IdAgence,
            TdbName = tsa.NameTdb,
            TdbId = tsa.IdTdb
        };
    }
}
