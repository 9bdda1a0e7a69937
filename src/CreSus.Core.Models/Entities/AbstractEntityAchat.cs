/*
 * Base for purchasing entities: soft-delete flag, overridable name, creator id with its
 * navigation, creator agency and active flag, filled from the creator at construction.
 */
using Nabu.Data.Models;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public abstract class AbstractEntityAchat : Entity

    {
        public bool Deleted { get; set; } = false;

        public virtual string Nom { get; set; }

        // le createur du canva
        public string CreateurId { get; set; }

        [ForeignKey("CreateurId")]
        public Utilisateur Createur { get; set; }

        /// <summary>
        /// L'agence de l'utilisateur
        /// </summary>
        public string Agence { get; set; }

        /// <summary>
        /// indique si l'elements est actif
        /// </summary>
        public bool Enabled { get; set; } = true;

        protected AbstractEntityAchat(string nom, Utilisateur createur)
        {
            Nom = nom;
            // A null createur, as the subclasses' parameterless constructors pass, leaves
            // CreateurId and Agence null rather than throwing.
            CreateurId = createur?.Id;
            Agence = createur?.Agence;
        }
    }
}
