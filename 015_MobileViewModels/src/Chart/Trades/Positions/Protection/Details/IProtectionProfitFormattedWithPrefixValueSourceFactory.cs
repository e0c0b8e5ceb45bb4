/*
 * Creates the profit text source for a protection from the protection and the source of its line
 * price.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

public interface IProtectionProfitFormattedWithPrefixValueSourceFactory
{
    IProtectionProfitFormattedWithPrefixValueSource Create(IProtection protection, IProtectionPriceValueSource protectionPriceValueSource);
}
