using Newtonsoft.Json;
using System.ComponentModel;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Modèle pour representer les clients des fournisseurs et les commentaires des fournisseurs sur les clients (utile pour l'iDoc)
    /// </summary>
    public class Client : AbstractEntityAchat
    {
        public Client() : base(null, null)
        {

        }

        public string CreateurName { get; set; }
        public string Description { get; set; }
        public string AgenceOrigine { get; set; }
        public bool Active { get; set; }
        public bool IsShown { get; set; } = true;

        [JsonIgnore]
        public virtual List<FournisseurClientModelContratLink> FournisseurClientModelContratLinks { get; set; } = [];
    }
}
