/*
 * Registers the three services with StrongInject, each as a single instance behind its interface,
 * matching the Export attributes on the classes themselves.
 */
using StrongInject;

namespace Core.BrokerConfiguration;

[Register(typeof(BrokerConfigurationTranslator), Scope.SingleInstance, typeof(IBrokerConfigurationTranslator))]
[Register(typeof(DeserializeAndTranslateBrokerConfigurationJsonService), Scope.SingleInstance, typeof(IDeserializeAndTranslateBrokerConfigurationJsonService))]
[Register(typeof(DeserializeBrokerConfigurationJsonService), Scope.SingleInstance, typeof(IDeserializeBrokerConfigurationJsonService))]
public sealed class GeneratedAssemblyModule
{
}
