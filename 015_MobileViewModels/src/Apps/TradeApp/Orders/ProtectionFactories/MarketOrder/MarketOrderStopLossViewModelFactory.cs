using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Base.StopLoss;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;

/// <summary>
/// The stop-loss editor of a new market order: the order form's editor, validated with market wording and distances,
/// its prices measured from the quote the order would enter at. The entry price source follows the order's symbol and
/// side contexts and lives as long as they do.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketOrderStopLossViewModelFactory))]
public sealed class MarketOrderStopLossViewModelFactory : IMarketOrderStopLossViewModelFactory
{
	private readonly ICreateOrderStopLossViewModelFactory _stopLossViewModelFactory;
	private readonly ISymbolStopLossValidatorFactory _stopLossValidatorFactory;

	public MarketOrderStopLossViewModelFactory(ICreateOrderStopLossViewModelFactory stopLossViewModelFactory,
		ISymbolStopLossValidatorFactory stopLossValidatorFactory)
	{
		_stopLossViewModelFactory = stopLossViewModelFactory;
		_stopLossValidatorFactory = stopLossValidatorFactory;
	}

	public ISymbolStopLossViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, IContext<TradeSide> tradeSideContext, IStopLossContext stopLossContext) =>
		(ISymbolStopLossViewModel)_stopLossViewModelFactory.Create(tradeSideContext,
			new SymbolStopLossViewModelValidator(_stopLossValidatorFactory.CreateNewMarketOrderValidator(symbolContext, tradeSideContext)),
			new MarketOrderEntryPriceValueSource(symbolContext, tradeSideContext),
			symbolContext, sizeContext, stopLossContext);
}
