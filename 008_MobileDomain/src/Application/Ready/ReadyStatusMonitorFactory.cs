/*
 * Creates a new ReadyStatusMonitor for the given providers on each call; disposing the monitor
 * removes its subscriptions.
 */
using Core.Container;

namespace Mobile.Domain.Application.Ready;

[Export(InstanceKind.InstancePerLayoutLifetimeScope, typeof(IReadyStatusMonitorFactory))]
public class ReadyStatusMonitorFactory : IReadyStatusMonitorFactory
{
    public IReadyStatusMonitor Create(params IReadyStatusProvider[] providers)
    {
        return new ReadyStatusMonitor(providers);
    }
}
