using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IPositionProtectionDetailsViewModelFactory
{
    IProtectionDetailsViewModel Create(IPositionProtection protection, IProtectionPriceValueSource protectionPriceValueSource, EntryPrice.IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
}
