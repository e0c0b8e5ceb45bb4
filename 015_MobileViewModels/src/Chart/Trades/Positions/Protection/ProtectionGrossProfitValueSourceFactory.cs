/*
 * Picks the gross-profit value source for a protection. A protection that implements
 * IPositionProtection gets the position-based source. Every other protection, including null,
 * falls through to the pending-order source, which alone receives the defer exchanger factory.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.PerLifetimeScope, typeof(IProtectionGrossProfitValueSourceFactory))]
public class ProtectionGrossProfitValueSourceFactory : IProtectionGrossProfitValueSourceFactory
{
    private readonly IDeferExchangerFactory _deferExchangerFactory;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IProfitCalculationService _profitCalculationService;

    public ProtectionGrossProfitValueSourceFactory(
      IProfitCalculationService profitCalculationService,
      IDeferExchangerFactory deferExchangerFactory,
      IDepositAssetProvider depositAssetProvider)
    {
        _profitCalculationService = profitCalculationService;
        _deferExchangerFactory = deferExchangerFactory;
        _depositAssetProvider = depositAssetProvider;
    }

    public IValueSourcePerDependency<decimal?> Create(IProtection protection, IProtectionPriceValueSource protectionPriceValueSource)
    {
        // The test is against the interface, so any class implementing IPositionProtection takes
        // this branch whatever its concrete type.
        if (protection is IPositionProtection positionProtection)
        {
            return new PositionGrossProfitValueSource(positionProtection, _profitCalculationService, protectionPriceValueSource, _depositAssetProvider);
        }

        // Each call builds a new source around the same price value source that the caller passed
        // in.
        return new PendingOrderGrossProfitValueSource(protection, _profitCalculationService, protectionPriceValueSource, _deferExchangerFactory, _depositAssetProvider);
    }
}
