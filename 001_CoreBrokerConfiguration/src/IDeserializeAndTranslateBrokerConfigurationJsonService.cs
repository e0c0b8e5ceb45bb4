/*
 * Exposes only the asynchronous JSON-to-configurations path, returning configurations paired with
 * warnings.
 */
namespace Core.BrokerConfiguration;

public interface IDeserializeAndTranslateBrokerConfigurationJsonService
{
    public Task<(IBrokerConfiguration[], List<string>)> TranslateAsync(string json, bool isAndroid);
}
