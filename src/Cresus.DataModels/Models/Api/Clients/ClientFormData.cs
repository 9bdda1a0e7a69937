using Dravotra.CreSus.Core.Models.Models.Entities;

namespace Dravotra.CreSus.Core.Models.Models.Api.Clients
{
    /// <summary>
    /// Classe permettant de modéliser les données de liaison pour le formulaire d'édition du client
    /// </summary>
    public class ClientFormData
    {
        #region Properties

        /// <summary>
        /// identifiant
        /// </summary>
        public string Id { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ClientFormData()
        {

        }

        /// <summary>
        /// Constructeur de conversion
        /// </summary>
        public ClientFormData(Client client)
        {
            Id = client.Id;
        }

        #endregion
    }
}
