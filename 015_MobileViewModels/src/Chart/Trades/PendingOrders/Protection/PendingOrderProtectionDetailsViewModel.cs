/*
 * Pending-order version of the protection details view model. It forwards every dependency
 * unchanged to ProtectionDetailsViewModel and only replaces the text of the confirmation for
 * removing a protection.
 */
using Mobile.Domain.Protection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public class PendingOrderProtectionDetailsViewModel : ProtectionDetailsViewModel
    {
        /// <summary>
        /// Adds no state of its own, so all behaviour apart from the confirmation text comes from
        /// the base class.
        /// </summary>
        public PendingOrderProtectionDetailsViewModel(IProtection protection,
            IProtectionProfitFormattedWithPrefixValueSourceFactory formattedProtectionProfitValueSourceFactory,
            IDialogService dialogService,
            IProtectionPriceValueSource protectionPriceValueSource,
            IPipsCalculationService pipsCalculationService,
            IPipsFormatService pipsFormatService,
            IQuickTradeService quickTradeService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
            : base(protection, formattedProtectionProfitValueSourceFactory, dialogService, protectionPriceValueSource,
                pipsCalculationService, pipsFormatService, quickTradeService, asyncMobileRelayCommandFactory,
                entryPriceValidatableValueSource)
        {
        }

        /// <summary>
        /// Supplies the localized pending-order wording for the base class's remove-protection
        /// confirmation.
        /// </summary>
        protected override string GetRemoveProtectionConfirmationMessage()
        {
            return MobileStrings.PendingOrderProtection_RemoveProtectionConfirmationMessage;
        }
    }
}
