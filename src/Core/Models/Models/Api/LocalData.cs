/*
 * Empty concrete type implementing ILocalData, adding no members of its own.
 */
using System.Text.Json.Serialization;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public class LocalData: ILocalData
    {
    }
}
