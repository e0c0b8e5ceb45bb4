using System.Text.Json;
using Core.Container;

namespace Mobile.Domain.JsonSerialization;

/// <summary>
/// JSON through System.Text.Json: the property names come from the classes' JsonPropertyName
/// attributes; names without one are matched regardless of case when reading.
/// </summary>
[Export(typeof(IJsonSerializationService))]
public class JsonSerializationService : IJsonSerializationService
{
    private static readonly JsonSerializerOptions Options = new()
    {
        PropertyNameCaseInsensitive = true,
    };

    public string Serialize<T>(T content) => JsonSerializer.Serialize(content, Options);

    public T Deserialize<T>(string serializedContent) => JsonSerializer.Deserialize<T>(serializedContent, Options);

    public object Deserialize(string serializedContent, System.Type contentType) => JsonSerializer.Deserialize(serializedContent, contentType, Options);
}
