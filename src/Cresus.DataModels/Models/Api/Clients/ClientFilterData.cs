using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Hydra.LinQ;
using Nabu.Data.Querying;

namespace Dravotra.CreSus.Core.Models.Models.Api.Clients
{
    /// <summary>
    /// Classe regroupant les différents paramètres de filtre pour les clients
    /// </summary>
    public class ClientFilterData : ADataGridFilterData, IFilterData
    {
        #region Properties

        /// <summary>
        /// Nom du client
        /// </summary>
        public string Nom { get; set; }

        /// <summary>
        /// Afficher les clients cachés
        /// </summary>
        public bool ShowHidden { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// On retourne la spécification de filtre des clients basée sur les champs de filtre
        /// </summary>
        /// <returns>la spécification de filtre</returns>
        public Specification<Client> GetSpecification()
        {
            Specification<Client> specification = new Specification<Client>();
            specification.OrderBy(GetOrderByExpression(), IsOrderByDescending);
            specification.Criteria = GenerateCriteria();

            return specification;
        }

        /// <summary>
        /// Generer l'expression permettant d'ordonner la requête
        /// </summary>
        /// <returns>L'expression pour classer la requête</returns>
        private Expression<Func<Client, object>> GetOrderByExpression()
        {
            if (OrderedBy == null)
                return c => c.Nom;
            return OrderField switch
            {
                "Nom" => c => c.Nom,
                "Description" => c => c.Description,
                "Agence" => c => c.AgenceOrigine,
                "Createur" => c => c.CreateurName,
                "Active" => c => c.Active,
                _ => c => c.Id
            };
        }

        /// <summary>
        /// Génération du predicat de filtre
        /// </summary>
        /// <returns>le prédicat de filtre</returns>
        private Expression<Func<Client, bool>> GenerateCriteria()
        {
            List<Expression<Func<Client, bool>>> criteria = new List<Expression<Func<Client, bool>>>();

            // On ajoute les critères de filtre obligatoires

            // On teste la validité des entités
            criteria.Add(c => !c.Deleted && c.Enabled);
            // Filtrage pour l'affichage
            criteria.Add(c => c.IsShown || this.ShowHidden);

            // on ajoute les critères de filtre

            if (!string.IsNullOrWhiteSpace(this.Nom))
            {
                string nom = this.Nom.ToLower().Trim();
                criteria.Add(c => c.Nom.ToLower().Trim().Contains(nom));
            }

            // On retourne le prédicat
            if (!criteria.Any())
                return c => true;
            else
                return criteria.ToArray().CombineWithAnd();
        }


        public void ReinitFilters()
        {
            Nom = "";
            ShowHidden = false;
        }
        #endregion

        public IFilterData GetNewFilterEmpty()
        {
            return new ClientFilterData();
        }
    }
}
