/*
 * Minimal parameter-screen base that only adds entity identity: each new instance gets a fresh
 * GUID string as Id and the current UTC time for both Creation and Update, which nothing here
 * refreshes later.
 */
using BlazorParameter.Commons.Interfaces;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    public abstract class AbstractParametrableSimpleEntity<T, TS> : AbstractParametrable<T, TS>, IEntity where T : class, IEntity, new() where TS : AbstractParametrableSimpleEntity<T, TS>, new()
    {
        public override string Id { get; set; } = Guid.NewGuid().ToString();
        
        /// <summary>
        /// Date de création
        /// </summary>
        public DateTime Creation { get; set; } = DateTime.UtcNow;
        
        /// <summary>
        /// Date de dernière modification
        /// </summary>
        public DateTime Update { get; set; } = DateTime.UtcNow;
    }
}
