/*
 * Form data that assigns model contracts to suppliers: a list of supplier ids and, for each
 * client, the chosen model contract ids. ClientContratForms carries RequiredSubObject.
 */
using Dravotra.CreSus.Core.Models.Extentions;
using Dravotra.CreSus.Core.Models.Models.Dto.GestionEtablissement;
using Dravotra.CreSus.Core.Models.Models.Entities;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Dto.GestionContratsFournisseur;

public class ContratFournisseurFormModel : IValidable
{
    public EModeEdition ModeEdition { get; set; }

    public List<string> FournisseurIds { get; set; } = new();

    [RequiredSubObject]
    public List<ClientContratForm> ClientContratForms { get; set; } = new();
}

public class ClientContratForm : IValidable
{
    public string IdClient { get; set; }
    public string Nom { get; set; }
    public List<string> ModelContratIds { get; set; } = new();


    /// <summary>
    /// Leaves IdClient and Nom unset, and ModelContratIds as an empty list.
    /// </summary>
    public ClientContratForm()
    {

    }

    public ClientContratForm(Client c)
    {
        // Prefills the client's id and name, and ModelContratIds starts empty.
        IdClient = c.Id;
        Nom = c.Nom;
    }
}
