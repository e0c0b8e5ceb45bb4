/*
 * Contract for parsing broker configuration JSON text into BrokerConfigurationSetJson, either
 * directly or as a task.
 */
namespace Core.BrokerConfiguration;

public interface IDeserializeBrokerConfigurationJsonService
{
    BrokerConfigurationSetJson DeserializeBrokerConfigurationJson(string content);

    Task<BrokerConfigurationSetJson> DeserializeBrokerConfigurationJsonAsync(string content);
}
