/*
 * Rechecks whenever the broker suspension state or the current trading account changes. It shows
 * an alert when there is an account, the broker is suspended, and no alert has yet been shown for
 * that account id.
 */
using Core.Container;
using Mobile.Domain.Broker;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Alerts;

namespace Mobile.ViewModels.Monitors;

/// <summary>
/// Tells the user once per trading account when that account's broker is suspended.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IShowBrokerIsSuspendedNotificationMonitor))]
public sealed class ShowBrokerIsSuspendedNotificationMonitor : IShowBrokerIsSuspendedNotificationMonitor
{
    private readonly IAlertMessageService _alertMessageService;
    private readonly IBrokerIsSuspendedProvider _brokerIsSuspendedProvider;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    /// <summary>
    /// Holds the id of the last account alerted. Only one id is kept, so switching from A to B and
    /// back to A alerts for A again if the broker is still suspended.
    /// </summary>
    private long? _shownForAccountId;

    public ShowBrokerIsSuspendedNotificationMonitor(
        IBrokerIsSuspendedProvider brokerIsSuspendedProvider,
        ICurrentTraderAccountProvider currentTraderAccountProvider,
        IAlertMessageService alertMessageService)
    {
        _brokerIsSuspendedProvider = brokerIsSuspendedProvider;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _alertMessageService = alertMessageService;
        _brokerIsSuspendedProvider.Changed += Update;
        _currentTraderAccountProvider.CurrentTraderAccountChanged += Update;
        // Checks once at start, so a suspension already in effect is reported without waiting for
        // an event.
        Update();
    }

    private void Update()
    {
        var account = _currentTraderAccountProvider.CurrentTraderAccount;
        if (account is null || _shownForAccountId == account.CtidTraderAccountId || !_brokerIsSuspendedProvider.IsCurrentBrokerSuspended())
        {
            return;
        }

        // The id is recorded before the alert is shown, so an Update raised during ShowAlert
        // returns early.
        _shownForAccountId = account.CtidTraderAccountId;
        _alertMessageService.ShowAlert(string.Format(MobileStrings.PlatformDeactivatedForBroker_0, account.BrokerTitle), null);
    }
}
