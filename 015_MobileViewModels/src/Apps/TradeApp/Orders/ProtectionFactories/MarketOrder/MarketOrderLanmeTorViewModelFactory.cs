using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Base.LanmeTor;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.ProtectionFactories.MarketOrder;

/// <summary>
/// The take-profit editor of a new market order: the order form's editor, validated with market wording and distances,
/// its prices measured from the quote the order would enter at. The entry price source follows the order's symbol and
/// side contexts and lives as long as they do.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketOrderLanmeTorViewModelFactory))]
public sealed class MarketOrderLanmeTorViewModelFactory : IMarketOrderLanmeTorViewModelFactory
{
	private readonly ICreateOrderLanmeTorViewModelFactory _lanmeTorViewModelFactory;
	private readonly ISymbolLanmeTorViewModelValidatorFactory _lanmeTorValidatorFactory;

	public MarketOrderLanmeTorViewModelFactory(ICreateOrderLanmeTorViewModelFactory lanmeTorViewModelFactory,
		ISymbolLanmeTorViewModelValidatorFactory lanmeTorValidatorFactory)
	{
		_lanmeTorViewModelFactory = lanmeTorViewModelFactory;
		_lanmeTorValidatorFactory = lanmeTorValidatorFactory;
	}

	public ISymbolLanmeTorViewModel Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ILanmeTorContext lanmeTorContext, ISizeContext sizeContext) =>
		(ISymbolLanmeTorViewModel)_lanmeTorViewModelFactory.Create(symbolContext, sizeContext, tradeSideContext, lanmeTorContext,
			_lanmeTorValidatorFactory.CreateValidatorForMarketOrder(symbolContext, tradeSideContext),
			new MarketOrderEntryPriceValueSource(symbolContext, tradeSideContext));
}
