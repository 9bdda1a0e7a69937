/*
 * Simple persisted entity holding a single string value alongside the base entity fields.
 */
namespace Dravotra.CreSus.Core.Models.Entities
{
	public class Configuration : Nabu.Data.Models.Entity
	{
		public string Value { get; set; }
	}
}
