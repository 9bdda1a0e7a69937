using BlazorParameter.Commons.Interfaces;
using Nabu.Data.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public abstract class AbstractParametrableEntity<T, TS> : AbstractParametrable<T, TS>, IEntity where T : class, IEntity, new() where TS : AbstractParametrableEntity<T, TS>, new()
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
        
        public override string Id { get; set; } = Guid.NewGuid().ToString();
        
        /// <summary>
        /// Date de création
        /// </summary>
        public DateTime Creation { get; set; } = DateTime.UtcNow;
        
        /// <summary>
        /// Date de dernière modification
        /// </summary>
        public DateTime Update { get; set; } = DateTime.UtcNow;
        
        /// <summary>
        /// indique si l'elements est actif
        /// </summary>
        public bool Enabled { get; set; } = true;
    }
}
