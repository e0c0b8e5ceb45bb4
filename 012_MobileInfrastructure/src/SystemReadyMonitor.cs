using Core.Container;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure;

/// <summary>
/// Ready while every monitor of the ready monitor provider is: the trading account's info, the server
/// connection and the server time.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISystemReadyMonitor))]
public class SystemReadyMonitor : ReadyStatusWrapper, ISystemReadyMonitor
{
    public SystemReadyMonitor(IReadyMonitorProvider readyMonitorProvider)
        : base(readyMonitorProvider.GetReadyMonitors().ToArray<IReadyStatusProviderBase>())
    {
    }
}
