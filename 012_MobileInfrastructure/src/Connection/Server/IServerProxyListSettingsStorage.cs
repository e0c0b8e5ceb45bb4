/*
 * Fixes IProxyListSettingsStorage to ServerProxyListMemento and adds no members.
 */
using Mobile.Infrastructure.Connection.BestProxy;

namespace Mobile.Infrastructure.Connection.Server
{
    public interface IServerProxyListSettingsStorage : IProxyListSettingsStorage<ServerProxyListMemento>
    {
    }
}
