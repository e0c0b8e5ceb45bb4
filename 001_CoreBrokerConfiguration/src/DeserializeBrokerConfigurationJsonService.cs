/*
 * Parses broker configuration JSON with System.Text.Json using one static options instance. The
 * options match property names case-insensitively, so keys such as "brokerinfo" and "BrokerInfo"
 * bind to the same property.
 */
using System.Text.Json;

using Core.Container;

namespace Core.BrokerConfiguration;

[Export(InstanceKind.SingleInstance, typeof(IDeserializeBrokerConfigurationJsonService))]
public sealed class DeserializeBrokerConfigurationJsonService : IDeserializeBrokerConfigurationJsonService
{
    private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
        { PropertyNameCaseInsensitive = true };

    public BrokerConfigurationSetJson DeserializeBrokerConfigurationJson(string content) =>
        JsonSerializer.Deserialize<BrokerConfigurationSetJson>(content, _jsonSerializerOptions);

    /// <summary>
    /// Wraps the synchronous parse in Task.Run, so a parse exception surfaces when the task is
    /// awaited.
    /// </summary>
    public Task<BrokerConfigurationSetJson> DeserializeBrokerConfigurationJsonAsync(string content) =>
        Task.Run(() => DeserializeBrokerConfigurationJson(content));
}
