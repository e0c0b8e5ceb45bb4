/*
 * Subscribes in the constructor to AccountCreated and never unsubscribes; each event's account id,
 * reason and live flag become one analytics event.
 */
using Core.Container;
using Mobile.Domain.Account.Events;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Account;

namespace Mobile.Infrastructure.Analytic.Monitors.TradingAccount;

/// <summary>
/// Tracks each trading account that the user creates.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradingAccountCreatedAnalyticMonitor))]
public sealed class TradingAccountCreatedAnalyticMonitor : ITradingAccountCreatedAnalyticMonitor
{
    private readonly IAnalyticService _analyticService;

    public TradingAccountCreatedAnalyticMonitor(IAccountCreatedEventSource accountCreatedEventSource, IAnalyticService analyticService)
    {
        _analyticService = analyticService;
        accountCreatedEventSource.AccountCreated += OnAccountCreated;
    }

    private void OnAccountCreated(AccountCreatedEventArgs args)
    {
        // TraderAccount is read twice, so each event is expected to carry an account; the id sent
        // is its CtidTraderAccountId.
        _analyticService.Track(new AccountCreatedAnalyticEvent(args.TraderAccount.CtidTraderAccountId, args.Reason, args.TraderAccount.IsLive));
    }
}
