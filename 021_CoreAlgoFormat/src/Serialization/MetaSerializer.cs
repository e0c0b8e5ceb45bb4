using System.Text.Json;
using System.Text.Json.Serialization;

namespace Core.AlgoFormat.Serialization;

/// <summary>
/// Reads and writes bundle metadata as UTF-8 JSON with camel-case names.
/// </summary>
public sealed class MetaSerializer
{
    public static readonly MetaSerializer Instance = new();

    private readonly JsonSerializerOptions _options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter() },
    };

    private MetaSerializer()
    {
    }

    public byte[] SerializeToBytes(Bundle.Bundle bundle)
    {
        return JsonSerializer.SerializeToUtf8Bytes(bundle, _options);
    }

    /// <summary>
    /// Throws FormatException when the bytes are not bundle metadata.
    /// </summary>
    public Bundle.Bundle DeserializeFromBytes(byte[] bytes)
    {
        try
        {
            return JsonSerializer.Deserialize<Bundle.Bundle>(bytes, _options)
                   ?? throw new FormatException("Bundle metadata is empty");
        }
        catch (JsonException exception)
        {
            throw new FormatException("Bundle metadata is not valid: " + exception.Message, exception);
        }
    }
}
