using Newtonsoft.Json;

namespace Dravotra.CreSus.Core.Models.Extentions;

/// <summary>
/// un moyen simple de cloner un objet
/// </summary>
public static class CloneObjectExtension
{
    public static T CloneFromJsonSerialisation<T>(this T objet) where T : new()
    => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(objet)) ?? new();
}
