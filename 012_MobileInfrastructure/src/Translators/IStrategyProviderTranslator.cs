/*
 * Builds a StrategyProvider either from a provider proto or, as a deleted provider, from a
 * ProtoJMFollower.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    public interface IStrategyProviderTranslator
    {
        StrategyProvider ToDomain(ProtoJMStrategyProvider proto);
        StrategyProvider ToDeletedStrategyProvider(ProtoJMFollower protoFollower);
    }
}
