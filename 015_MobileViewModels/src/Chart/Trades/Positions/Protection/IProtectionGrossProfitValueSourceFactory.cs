/*
 * Declares the factory for a per-dependency nullable decimal gross profit value for one
 * protection, at the price held by the given price source.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Protection;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IProtectionGrossProfitValueSourceFactory
{
    IValueSourcePerDependency<decimal?> Create(IProtection protection, IProtectionPriceValueSource protectionPriceValueSource);
}
