/*
 * Hands out the three injected services that implement IReadyStatusProvider. A caller of
 * GetReadyMonitors can then check readiness of account info, the server connection and server time
 * together.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure;

/// <summary>
/// Registered as a single instance, so every consumer gets the same provider wrapping the same
/// three services.
/// </summary>
[Export(typeof(IReadyMonitorProvider), InstanceKind.SingleInstance)]
public class MobileReadyMonitorProvider : IReadyMonitorProvider
{
    private readonly IServerCommunicator _serverCommunicator;

    private readonly IServerDateTimeRepository _serverDateTimeRepository;

    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public MobileReadyMonitorProvider(ITradingAccountInfoRepository tradingAccountInfoRepository,
	    IServerCommunicator serverCommunicator, IServerDateTimeRepository serverDateTimeRepository)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _serverCommunicator = serverCommunicator;
        _serverDateTimeRepository = serverDateTimeRepository;
    }

    /// <summary>
    /// An iterator. Nothing runs until it is enumerated, and each enumeration yields the same three
    /// objects in this fixed order.
    /// </summary>
    public IEnumerable<IReadyStatusProvider> GetReadyMonitors()
    {
        yield return _tradingAccountInfoRepository;
        yield return _serverCommunicator;
        yield return _serverDateTimeRepository;
	}
}
