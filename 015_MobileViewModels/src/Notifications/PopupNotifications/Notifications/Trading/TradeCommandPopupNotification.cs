/*
 * Drives a popup that tracks a trade command until it ends. The constructor maps the command's
 * state to the popup's starting state and, unless that state is final, subscribes to the command's
 * Done and Error events. Either event removes both handlers, then switches the popup to its end
 * state and fades it out. Caption and description come from the formatting service on every read,
 * so they follow the command.
 */
using System;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading.Formatting;
using Core.Container;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

[Export(InstanceKind.Transient, typeof(ITradeCommandNotification), 
        typeof(ITwoStatePopupNotification), typeof(IPopupNotification))]
public class TradeCommandPopupNotification : TwoStatePopupNotificationBase, ITradeCommandNotification
{
    #region Fields

    private readonly ITradeCommandFormattingService _tradeCommandFormattingService;

    #endregion

    #region Constructors

    /// <summary>
    /// ConvertToNotificationState runs in the base call, before the body, so a command in an
    /// unlisted state makes construction throw.
    /// </summary>
    public TradeCommandPopupNotification(ITradeCommand command, IPopupNotificationService popupNotificationService, 
                                         ITradeCommandFormattingService tradeCommandFormattingService) 
        : base(popupNotificationService, ConvertToNotificationState(command.State))
    {
        _tradeCommandFormattingService = tradeCommandFormattingService;
        Command = command;
        if (!State.IsFinalState())
            SubscribeCommand();
    }

    #endregion

    #region Properties

    public override string Caption => _tradeCommandFormattingService.GetCaption(Command);

    public override string Description => _tradeCommandFormattingService.GetMessage(Command);

    // Data Out
    public ITradeCommand Command { get; }

    #endregion

    #region Instance Methods

    /// <summary>
    /// Maps NotSent to Normal, Pending to Info, Completed to Warning, and Rejected or Failed to
    /// Error; any other value throws ArgumentOutOfRangeException.
    /// </summary>
    private static PopupNotificationState ConvertToNotificationState(TradeCommandState state)
    {
        switch (state)
        {
            case TradeCommandState.NotSent:
                return PopupNotificationState.Normal;
            case TradeCommandState.Pending:
                return PopupNotificationState.Info;
            case TradeCommandState.Completed:
                return PopupNotificationState.Warning;
            case TradeCommandState.Rejected:
            case TradeCommandState.Failed:
                return PopupNotificationState.Error;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    /// <summary>
    /// The event argument is ignored and the state is read again from Command, so a command now
    /// Rejected ends the popup in Error.
    /// </summary>
    private void OnCommandDone(ITradeCommand tradeCommand)
    {
        OnCommandFinished(ConvertToNotificationState(Command.State));
    }

    private void OnCommandError(object? sender, OrderErrorEventArgs e)
    {
        OnCommandFinished(PopupNotificationState.Error);
    }

    private void OnCommandFinished(PopupNotificationState popupNotificationState)
    {
        // Removing the handlers first means a later Done or Error from the same command cannot
        // trigger another state change.
        UnsubscribeCommand();
        ChangeStateAndFadeOut(popupNotificationState);
    }

    private void SubscribeCommand()
    {
        Command.Done += OnCommandDone;
        Command.Error += OnCommandError;
    }

    private void UnsubscribeCommand()
    {
        Command.Done -= OnCommandDone;
        Command.Error -= OnCommandError;
    }

    #endregion
}
