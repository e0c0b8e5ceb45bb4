/*
 * Builds one Follower from its proto and the IStrategyProvider that the caller supplies.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    public interface IFollowerSingleTranslator
    {
        Follower ToDomain(ProtoJMFollower proto, IStrategyProvider strategyProvider);
    }
}
