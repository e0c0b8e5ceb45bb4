using Core.Container;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The environment ("live" or "demo") and broker of the trading account in use; nothing while no
/// account is logged in.
/// </summary>
[Export(typeof(ILoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider), InstanceKind.Singleton)]
public class LoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider : ILoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public LoggedInTraderAccountEnvironmentAnalyticEventPropertyProvider(ICurrentTraderAccountProvider currentTraderAccountProvider)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        var account = _currentTraderAccountProvider.CurrentTraderAccount;
        if (account is null)
        {
            yield break;
        }

        yield return new("environment", account.IsLive ? "live" : "demo");
        yield return new("broker", account.BrokerName);
    }
}
