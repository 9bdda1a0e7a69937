/*
 * Flattens an Etablissement into a display row: its identity fields, its category chain and its
 * client/model-contract links. The links appear twice, sorted by client name and then by model
 * name: joined with ", " in ClientsContrats and one per line in ClientsContratsTitle. The
 * constructor dereferences SousFamille, Famille, TypeFournisseur and each link's Client and
 * ModelContrat, so these must be loaded, as GetSpecification in
 * GestionContratFournisseurFilterData does.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using System;
using System.Linq;
using System.Text;

namespace Dravotra.CreSus.Core.Models.Models.Dto.GestionContratsFournisseur;


public class ContratFournisseurViewModel
{
    public string Id { get; set; }
    public string RaisonSociale { get; set; }
    public string Siren { get; set; }
    public string Type { get; set; }
    public string Famille { get; set; }
    public string SousFamille { get; set; }

    public string ClientsContrats { get; set; } = "";
    public string ClientsContratsTitle { get; set; } = "";
    

    public ContratFournisseurViewModel()
    {
    }

    public ContratFournisseurViewModel(Etablissement etablissement)
    {
        Id = etablissement.Id;
        RaisonSociale = etablissement.Nom;
        Siren = etablissement.Siren;
        Type = etablissement.SousFamille.Famille.TypeFournisseur.Nom;
        Famille = etablissement.SousFamille.Famille.Nom;
        SousFamille = etablissement.SousFamille.Nom;
        foreach (var fournisseurClient in etablissement.FournisseurClientModelContratLinks.OrderBy(f=>f.Client.Nom).ThenBy(f=>f.ModelContrat.Name))
        {
            string value = $"{fournisseurClient.Client.Nom} - {fournisseurClient.ModelContrat.Name}";
            // A separator is added only after the first entry. For example, the links (C1, M1) and
            // (C2, M2) give "C1 - M1, C2 - M2".
            if (!string.IsNullOrWhiteSpace(ClientsContrats))
            {
                ClientsContrats += ", ";
            }
            ClientsContrats += value;
        }

        ClientsContratsTitle = GetClientsContratsTitle(etablissement);
  
    }

    private string GetClientsContratsTitle(Etablissement etablissement)
    {
        StringBuilder sb = new();
        foreach (var fournisseurClient in etablissement.FournisseurClientModelContratLinks.OrderBy(f => f.Client.Nom).ThenBy(f => f.ModelContrat.Name))
        {

            // AppendLine leaves a trailing newline after the last entry, and with no links the
            // result is empty.
            sb.AppendLine($"{fournisseurClient.Client.Nom} - {fournisseurClient.ModelContrat.Name}");
        }

        return sb.ToString();
    }
}
