/*
 * Flattens a link between an acceptance report and an order into a display row: report number,
 * order number, creation date, creator, reception type description, the link's amount and the
 * establishment's identifiers. The mapping is exposed as an expression tree through ISelectMapper
 * so queries can project entities straight into this type.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.PVRecette;
using Hydra.Enum.Extents;
using Nabu.Data.Querying;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Api.PvRecette;
public class PvRecetteViewModel : ISelectMapper<PvRecetteCommandeLink, PvRecetteViewModel>
{
    public string IdPv { get; set; }
    public string FormatedNumero { get; set; }
    public string Commande { get; set; }
    /// <summary>
    /// Creation date as text, two-digit day and month then four-digit year, slash-separated.
    /// </summary>
    public string DatePv { get; set; }
    public string Emetteur { get; set; }
    public string Reception { get; set; }
    /// <summary>
    /// Taken from the report-order link, not the report, so one report can show a different amount
    /// per order.
    /// </summary>
    public double Montant { get; set; }
    public string RaisonSociale { get; set; }
    public string Siret { get; set; }
    public string NumOperis { get; set; }
    public string NumEproc { get; set; }
    public DateTime? DateDemandeEnvoiPvr { get; set; }

    /// <summary>
    /// Kept out of JSON and data-contract output; each read builds a new expression, and nullable
    /// text fields fall back to "" rather than null.
    /// </summary>
    [JsonIgnore]
    [IgnoreDataMember]
    public Expression<Func<PvRecetteCommandeLink, PvRecetteViewModel>> Mapper => l => new PvRecetteViewModel()
    {
        IdPv = l.PvRecetteId,
        FormatedNumero = l.PvRecette.FormatedNumero ?? "",
        Commande = l.Commande.Numero,
        DatePv = l.PvRecette.Creation.ToString("dd/MM/yyyy"),
        Emetteur = l.PvRecette.Createur.DisplayName ?? "",
        Reception = l.PvRecette.Type.GetDescription() ?? "",
        Montant = l.Montant,
        RaisonSociale = l.PvRecette.Etablissement.DisplayName ?? "",
        Siret = l.PvRecette.Etablissement.Siret ?? "",
        NumOperis = l.PvRecette.Etablissement.NumOperis ?? "",
        NumEproc = l.PvRecette.Etablissement.NumEproc ?? "",
        DateDemandeEnvoiPvr = l.PvRecette.DemandeEnvoiAlerte
    };
}
