/*
 * Creates the details view model for a protection on a pending order. It takes the protection, the
 * source of its line price and the validatable source of the order's entry price.
 */
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public interface IPendingOrderProtectionDetailsViewModelFactory
    {
        IProtectionDetailsViewModel Create(IProtection protection, IProtectionPriceValueSource protectionPriceValueSource, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
    }
}
