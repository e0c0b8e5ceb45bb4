/*
 * Chains the two single-instance collaborators: JSON text is deserialized into
 * BrokerConfigurationSetJson, then translated into configurations and warnings. In the async path,
 * parsing runs inside the deserializer's Task.Run and translation runs after the await. Exceptions
 * from parsing propagate unchanged to the caller.
 */
using Core.Container;

namespace Core.BrokerConfiguration;

[Export(InstanceKind.SingleInstance, typeof(IDeserializeAndTranslateBrokerConfigurationJsonService))]
public sealed class DeserializeAndTranslateBrokerConfigurationJsonService : IDeserializeAndTranslateBrokerConfigurationJsonService
{
    private readonly IBrokerConfigurationTranslator _brokerConfigurationTranslator;
    private readonly IDeserializeBrokerConfigurationJsonService _deserializeBrokerConfigurationJsonService;

    public DeserializeAndTranslateBrokerConfigurationJsonService(
        IDeserializeBrokerConfigurationJsonService deserializeBrokerConfigurationJsonService,
        IBrokerConfigurationTranslator brokerConfigurationTranslator)
    {
        _deserializeBrokerConfigurationJsonService = deserializeBrokerConfigurationJsonService;
        _brokerConfigurationTranslator = brokerConfigurationTranslator;
    }

    public async Task<(IBrokerConfiguration[], List<string>)> TranslateAsync(string json, bool isAndroid)
        => _brokerConfigurationTranslator.Translate(await _deserializeBrokerConfigurationJsonService.DeserializeBrokerConfigurationJsonAsync(json), isAndroid);

    /// <summary>
    /// This synchronous variant is not part of
    /// IDeserializeAndTranslateBrokerConfigurationJsonService, so callers reach it only through the
    /// concrete class.
    /// </summary>
    public (IBrokerConfiguration[], List<string>) Translate(string json, bool isAndroid)
        => _brokerConfigurationTranslator.Translate(_deserializeBrokerConfigurationJsonService.DeserializeBrokerConfigurationJson(json), isAndroid);
}
