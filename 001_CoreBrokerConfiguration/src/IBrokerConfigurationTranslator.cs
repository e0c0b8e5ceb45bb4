/*
 * Contract for mapping one deserialized set into configurations paired with warning messages.
 */
namespace Core.BrokerConfiguration;

public interface IBrokerConfigurationTranslator
{
    (IBrokerConfiguration[], List<string>) Translate(BrokerConfigurationSetJson brokerConfigurationSetJson, bool isAndroid);
}
