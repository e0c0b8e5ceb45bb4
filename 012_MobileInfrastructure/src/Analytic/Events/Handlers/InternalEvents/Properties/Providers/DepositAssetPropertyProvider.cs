using Core.Container;
using Mobile.Domain.User;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The deposit currency of the trading account in use; nothing while no account is logged in.
/// </summary>
[Export(typeof(IDepositAssetPropertyProvider), InstanceKind.Singleton)]
public class DepositAssetPropertyProvider : IDepositAssetPropertyProvider
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    public DepositAssetPropertyProvider(ICurrentTraderAccountProvider currentTraderAccountProvider)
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

        yield return new("depositAsset", account.DepositCurrency);
    }
}
