/*
 * Specializes the shared protection details view model for a protection attached to an open
 * position. It passes every service straight to the base class. Its one addition is the text of
 * the remove confirmation, which includes the position's Id.
 */
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public class PositionProtectionDetailsViewModel : ProtectionDetailsViewModel
{
    /// <summary>
    /// This field holds the same object given to the base, typed as a position protection so that
    /// its Position can be reached.
    /// </summary>
    private readonly IPositionProtection _protection;

    public PositionProtectionDetailsViewModel(
        IPositionProtection protection,
        IProtectionProfitFormattedWithPrefixValueSourceFactory formattedProtectionProfitValueSourceFactory,
        IDialogService dialogService,
        IProtectionPriceValueSource protectionPriceValueSource,
        IPipsCalculationService pipsCalculationService,
        IPipsFormatService pipsFormatService,
        IQuickTradeService quickTradeService,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
        : base(
            protection,
            formattedProtectionProfitValueSourceFactory,
            dialogService,
            protectionPriceValueSource,
            pipsCalculationService,
            pipsFormatService,
            quickTradeService,
            asyncMobileRelayCommandFactory,
            entryPriceValidatableValueSource)
    {
        _protection = protection;
    }

    /// <summary>
    /// The format string is filled with the Id of the position that owns this protection.
    /// </summary>
    protected override string GetRemoveProtectionConfirmationMessage()
    {
        return string.Format(MobileStrings.RemoveProtectionForTheSelectedPositionPID, _protection.Position.Id);
    }
}
