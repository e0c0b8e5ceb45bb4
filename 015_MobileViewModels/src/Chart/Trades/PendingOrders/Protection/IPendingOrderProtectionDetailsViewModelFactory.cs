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
