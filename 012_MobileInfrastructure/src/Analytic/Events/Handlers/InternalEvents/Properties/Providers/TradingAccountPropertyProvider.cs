/*
 * Yields the current trader account's login and type as properties, read when enumerated. It
 * yields nothing when no account is current.
 */
using Core.Container;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The trading account in use: its login and type; nothing while no account is logged in.
/// </summary>
[Export(typeof(ITradingAccountPropertyProvider), InstanceKind.Singleton)]
public class TradingAccountPropertyProvider : ITradingAccountPropertyProvider
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public TradingAccountPropertyProvider(ICurrentTraderAccountProvider currentTraderAccountProvider)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
    }

    public IEnumerable<KeyValuePair<string, object>> GetProperties()
    {
        var account = _currentTraderAccountProvider.CurrentTraderAccount;
        if (account is null)
        {
            // Ending the iterator instead of yielding nulls leaves both keys absent. A handler
            // then sends no tradingAccount or accountType, rather than the null text.
            yield break;
        }

        yield return new("tradingAccount", account.TraderLogin);
        yield return new("accountType", account.AccountType);
    }
}
