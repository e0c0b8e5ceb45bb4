/*
 * Warning whose text names the equity stop loss level of the selected account. Message is computed
 * on every read: when both the minimum level and the selected account are known, it formats the
 * level with the account's deposit currency digits and appends the currency. Otherwise it falls
 * back to the base text passed to the constructor. Invalidation of the value source and a change
 * of the selected account both raise PropertyChanged for Message, so bindings read it again.
 */
using System;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

/// <summary>
/// Tells the level of the equity stop loss that copying starts with: the selected account's minimum, in its deposit
/// currency. The text follows the selected account.
/// </summary>
public sealed class EquityStopLossWillBeAppliedWarningViewModel : WarningViewModel
{
    private readonly IMinEquityStopLossValueSource _minEquityStopLossValueSource;
    private readonly ISelectedAccountProvider _selectedAccountProvider;

    public EquityStopLossWillBeAppliedWarningViewModel(IMinEquityStopLossValueSource minEquityStopLossValueSource,
                                                       ISelectedAccountProvider selectedAccountProvider,
                                                       Func<IPopupNotification> tooltipFactory,
                                                       IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(MobileStrings.Copy_EquityStopLossWillBeApplied, false, tooltipFactory, mobileRelayCommandFactory)
    {
        _minEquityStopLossValueSource = minEquityStopLossValueSource;
        _selectedAccountProvider = selectedAccountProvider;
        // Both events only signal that Message should be read again; no value is cached here.
        _minEquityStopLossValueSource.Invalidated += OnMessageChanged;
        _selectedAccountProvider.SelectedAccountChanged += OnMessageChanged;
    }

    public override string Message =>
        _minEquityStopLossValueSource.Value is { } level && _selectedAccountProvider.SelectedAccount is { } account
            ? string.Format(MobileStrings.Copy_EquityStopLossWillBeAppliedAtTheLevelOf_0_1,
                            level.FormatMoneyWithPrecisionAndGroupSeparator(account.DepositCurrencyDigits), account.DepositCurrency)
            : base.Message;

    private void OnMessageChanged() => RaisePropertyChanged(nameof(Message));

    public override void Dispose()
    {
        _minEquityStopLossValueSource.Invalidated -= OnMessageChanged;
        _selectedAccountProvider.SelectedAccountChanged -= OnMessageChanged;
        // The value source is disposed here because the factory creates one for each warning. The
        // account provider is only detached, since the caller passes it in and keeps it.
        _minEquityStopLossValueSource.Dispose();
        base.Dispose();
    }
}
