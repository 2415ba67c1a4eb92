using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MITAREL.Core.Extensions;

public static class JsonExtensions
{
    /// <summary>
    /// The settings the app writes and reads its JSON with (made the default of JsonConvert at start):
    /// enums go by name, so both sides agree on them whatever numbers each side gives them.
    /// </summary>
    public static JsonSerializerSettings Settings { get; } = new()
    {
        Converters = { new StringEnumConverter() }
    };
}
