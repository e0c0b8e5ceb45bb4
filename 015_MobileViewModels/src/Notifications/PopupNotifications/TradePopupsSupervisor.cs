/*
 * Shows a popup for each trading command: the constructor subscribes to CommandExecuting, and each
 * command is passed to the factory, whose notification is shown at once. Dispose calls the virtual
 * OnDispose, which unsubscribes; subclasses that add subscriptions override it and must call the
 * base version.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;
using Mobile.ViewModels.Services.Navigation;
using Access = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Notifications.PopupNotifications;

/// <summary>
///     Provides a mechanism that shows a notification for a trading action
/// </summary>
public abstract class TradePopupsSupervisor : ITradePopupsSupervisor
{
    /// <summary>
    /// This is invoked once per executing command, so each command gets its own notification.
    /// </summary>
    private readonly Func<ITradeCommand, ITradeCommandNotification> _tradeCommandNotificationFactory;

    private readonly ITradingCommandService _tradingCommandService;

    protected TradePopupsSupervisor(ITradingCommandService tradingCommandService,
        Func<ITradeCommand, ITradeCommandNotification> tradeCommandNotificationFactory)
    {
        _tradeCommandNotificationFactory = tradeCommandNotificationFactory;

        _tradingCommandService = tradingCommandService;
        _tradingCommandService.CommandExecuting += OnCommandExecuting;
    }

    public void Dispose()
    {
        OnDispose();
    }

    private void OnCommandExecuting(ITradeCommand command)
    {
        _tradeCommandNotificationFactory.Invoke(command).Show();
    }

    /// <summary>
    /// Overrides add their own cleanup and then call this to drop the CommandExecuting
    /// subscription.
    /// </summary>
    protected virtual void OnDispose()
    {
        _tradingCommandService.CommandExecuting -= OnCommandExecuting;
    }
}
