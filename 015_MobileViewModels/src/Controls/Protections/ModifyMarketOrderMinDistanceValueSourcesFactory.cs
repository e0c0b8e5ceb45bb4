/*
 * Builds the minimum distance sources for stop loss, guaranteed stop loss and LanmeTor when an
 * open position is modified. Each method gives the symbol context and the position's side to the
 * market-order variant of the matching factory, so no entry price context is involved. The side is
 * wrapped in a new fixed context on every call, and the three methods differ only in which factory
 * they call.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.Gsl;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// Minimum protection distances of an open position: the market-order distances of the symbol,
/// measured at the current quote of the position's side.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IModifyMarketOrderMinDistanceValueSourcesFactory))]
public class ModifyMarketOrderMinDistanceValueSourcesFactory : IModifyMarketOrderMinDistanceValueSourcesFactory
{
    private readonly IGuaranteedStopLossMinDistanceValueSourceFactory _guaranteedStopLossMinDistanceValueSourceFactory;
    private readonly ILanmeTorMinDistanceValueSourceFactory _lanmeTorMinDistanceValueSourceFactory;
    private readonly IStopLossMinDistanceValueSourceFactory _stopLossMinDistanceValueSourceFactory;

    /// <summary>
    /// The three factories are kept for the singleton's lifetime. The class holds no other state,
    /// so one instance can serve any number of positions at once.
    /// </summary>
    public ModifyMarketOrderMinDistanceValueSourcesFactory(IStopLossMinDistanceValueSourceFactory stopLossMinDistanceValueSourceFactory,
                                                           IGuaranteedStopLossMinDistanceValueSourceFactory guaranteedStopLossMinDistanceValueSourceFactory,
                                                           ILanmeTorMinDistanceValueSourceFactory lanmeTorMinDistanceValueSourceFactory)
    {
        _stopLossMinDistanceValueSourceFactory = stopLossMinDistanceValueSourceFactory;
        _guaranteedStopLossMinDistanceValueSourceFactory = guaranteedStopLossMinDistanceValueSourceFactory;
        _lanmeTorMinDistanceValueSourceFactory = lanmeTorMinDistanceValueSourceFactory;
    }

    /// <summary>
    /// All three methods read positionContext.Value once through PositionSide, so it must be set
    /// when the method is called. The fixed Context built from it does not follow later changes of
    /// the position context, and each call returns a new source.
    /// </summary>
    public IValueSourcePerDependency<decimal?> CreateMinStopLossDistanceValueSource(ISymbolContext symbolContext, IPositionContext positionContext) =>
        _stopLossMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, PositionSide(positionContext));

    public IValueSourcePerDependency<decimal?> CreateMinGuaranteedStopLossDistanceValueSource(ISymbolContext symbolContext, IPositionContext positionContext) =>
        _guaranteedStopLossMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, PositionSide(positionContext));

    public IValueSourcePerDependency<decimal?> CreateMinLanmeTorDistanceValueSource(ISymbolContext symbolContext, IPositionContext positionContext) =>
        _lanmeTorMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext, PositionSide(positionContext));

    // A position keeps its side for its whole life.
    private static IContext<TradeSide> PositionSide(IPositionContext positionContext) =>
        new Context<TradeSide>(positionContext.Value.TradeSide);
}
