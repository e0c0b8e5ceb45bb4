/*
 * Builds every trade command the app sends over the trading server's connection. Each method reads
 * the app's channel from the channel provider at call time and wires the new command to the shared
 * server communicator; creating and market commands also get the theme provider and additional
 * channel provider. Market orders get a desired VWAP calculated for their side, size and
 * calculation mode. Risk-reward drawings are turned into the matching pending or market order.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Delete;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Infrastructure.Server.Trading.Create;
using Mobile.Infrastructure.Server.Trading.Delete;
using Mobile.Infrastructure.Server.Trading.Modify;
using Mobile.Infrastructure.Server.Trading.Protection;
using Mobile.Infrastructure.Server.Trading.Vwap;

namespace Mobile.Infrastructure.Server.Trading;

/// <summary>
/// Makes the trade commands of the trading server's connection: each carries the app's channel, the theme for the
/// request's method and the additional channels, and is sent through the server communicator. Ready while that
/// connection is.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ITradeCommandFactory))]
public sealed class TradeCommandFactory : ITradeCommandFactory
{
	private readonly IAdditionalChannelProvider _additionalChannelProvider;
	private readonly IChannelProvider _channelProvider;
	private readonly IClosePositionCommandFactory _closePositionCommandFactory;
	private readonly ICompareProtectionService _compareProtectionService;
	private readonly IDesiredVwapCalculationService _desiredVwapCalculationService;
	/// <summary>
	/// Only the plain market order commands receive the error extractor.
	/// </summary>
	private readonly IProtoExecutionEventErrorExtractor _errorExtractor;
	private readonly IServerCommunicator _serverCommunicator;
	private readonly IThemeProvider _themeProvider;

	public TradeCommandFactory(IServerCommunicator serverCommunicator, IChannelProvider channelProvider, IThemeProvider themeProvider,
		IAdditionalChannelProvider additionalChannelProvider, IDesiredVwapCalculationService desiredVwapCalculationService,
		IProtoExecutionEventErrorExtractor errorExtractor, ICompareProtectionService compareProtectionService,
		IClosePositionCommandFactory closePositionCommandFactory)
	{
		_serverCommunicator = serverCommunicator;
		_channelProvider = channelProvider;
		_themeProvider = themeProvider;
		_additionalChannelProvider = additionalChannelProvider;
		_desiredVwapCalculationService = desiredVwapCalculationService;
		_errorExtractor = errorExtractor;
		_compareProtectionService = compareProtectionService;
		_closePositionCommandFactory = closePositionCommandFactory;
	}

	/// <summary>
	/// Readiness and its change events are read straight from the server communicator.
	/// </summary>
	public bool IsReady => _serverCommunicator.IsReady;

	public event Action? IsReadyChanged
	{
		add => _serverCommunicator.IsReadyChanged += value;
		remove => _serverCommunicator.IsReadyChanged -= value;
	}

	public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _serverCommunicator.IsReadyChangedEvent;

	/// <summary>
	/// With no current trader account this falls back to the enum's default value.
	/// </summary>
	private AccountType AccountType => _serverCommunicator.CurrentTraderAccount?.AccountType ?? default;

	/// <summary>
	/// Order modifications take the channel and communicator but no theme or additional channels;
	/// the symbol comes from the order itself.
	/// </summary>
	public IModifyOrderCommand ModifyOrderCommand(IOrder order, decimal entryPrice, Size size, DateTime? expirationTime,
		OrderTriggerMethod? stopTriggerMethod, IStopLoss? stopLoss, LanmeTorProtection? lanmeTorProtection, decimal? slippageInPips) =>
		new ModifyOrderCommand(_channelProvider.GetChannel(), order, order.Symbol, size, entryPrice, expirationTime, _serverCommunicator,
			stopTriggerMethod, stopLoss, lanmeTorProtection, slippageInPips, _compareProtectionService);

	/// <summary>
	/// Position modifications send an absolute stop loss and a plain decimal for LanmeTor.
	/// </summary>
	public IModifyPositionCommand ModifyPositionCommand(IPosition position, AbsoluteStopLoss absoluteStopLoss, decimal? lanmeTorProtection) =>
		new ModifyPositionCommand(_channelProvider.GetChannel(), position, absoluteStopLoss, lanmeTorProtection, _serverCommunicator);

	/// <summary>
	/// Pending creates use the channel read now; label, comment and protection default to null and
	/// are passed through unchanged.
	/// </summary>
	public ICreatePendingOrderCommand CreateLimitPendingOrderCommand(string methodName, ISymbol symbol, Size size, decimal price,
		TradeSide tradeSide, DateTime? expirationDate = null, string? label = null, string? comment = null, IStopLoss? stopLoss = null,
		LanmeTorProtection? lanmeTorProtection = null) =>
		new CreateLimitPendingOrderCommand(_channelProvider.GetChannel(), methodName, tradeSide, symbol, size, price, expirationDate, label,
			comment, _serverCommunicator, _themeProvider, stopLoss, lanmeTorProtection, _additionalChannelProvider);

	public ICreatePendingOrderCommand CreateStopPendingOrderCommand(string methodName, ISymbol symbol, Size size, decimal price,
		OrderTriggerMethod? stopTriggerMethod, TradeSide tradeSide, DateTime? expirationDate = null, string? label = null,
		string? comment = null, IStopLoss? stopLoss = null, LanmeTorProtection? lanmeTorProtection = null) =>
		new CreateStopPendingOrderCommand(_channelProvider.GetChannel(), methodName, tradeSide, symbol, size, price, stopTriggerMethod,
			expirationDate, label, comment, _serverCommunicator, _themeProvider, stopLoss, lanmeTorProtection, _additionalChannelProvider);

	/// <summary>
	/// Only stop-limit takes a slippage, in pips; the stop variants take a trigger method the limit
	/// one lacks.
	/// </summary>
	public ICreatePendingOrderCommand CreateStopLimitPendingOrderCommand(string methodName, ISymbol symbol, Size size, decimal price,
		OrderTriggerMethod? stopTriggerMethod, TradeSide tradeSide, decimal slippageInPips, DateTime? expirationDate = null,
		string? label = null, string? comment = null, IStopLoss? stopLoss = null, LanmeTorProtection? lanmeTorProtection = null) =>
		new CreateStopLimitPendingOrderCommand(_channelProvider.GetChannel(), methodName, tradeSide, symbol, size, price, stopTriggerMethod,
			slippageInPips, expirationDate, label, comment, _serverCommunicator, _themeProvider, stopLoss, lanmeTorProtection,
			_additionalChannelProvider);

	/// <summary>
	/// The drawing's middle line is the entry; its upper line is the take profit of a buy and the stop loss of a sell,
	/// its lower line the other way round. Market orders send both as distances from the entry.
	/// </summary>
	public ICreateOrderCommand CreateOrderFromRiskRewardCommand(IMainThreadRiskRewardDrawing drawing, Size size, ISymbol symbol)
	{
		// Sent as the method name of every command this drawing creates.
		const string methodName = "RiskReward";
		var side = drawing.OrderDirection;
		// The middle line must have a price; reading Value on a missing one throws. The upper and
		// lower lines may be empty.
		var entry = (decimal)drawing.MiddleLeftPoint.Price!.Value;
		var upper = (decimal?)drawing.TopLeftPoint.Price;
		var lower = (decimal?)drawing.BottomLeftPoint.Price;
		var stopPrice = side == TradeSide.Buy ? lower : upper;
		var profitPrice = side == TradeSide.Buy ? upper : lower;
		// Protection is built from absolute prices here and used as is by the pending branches,
		// with trade trigger and neither trailing nor guaranteed.
		var stopLoss = AbsoluteStopLoss.TryCreate(stopPrice, OrderTriggerMethod.Trade, false, false);
		var lanmeTor = LanmeTorProtection.FromAbsoluteLanmeTor(profitPrice);
		switch (drawing.OrderType)
		{
			case RiskRewardOrderType.Limit:
				return CreateLimitPendingOrderCommand(methodName, symbol, size, entry, side, stopLoss: stopLoss, lanmeTorProtection: lanmeTor);
			case RiskRewardOrderType.Stop:
				return CreateStopPendingOrderCommand(methodName, symbol, size, entry, OrderTriggerMethod.Trade, side, stopLoss: stopLoss,
					lanmeTorProtection: lanmeTor);
			case RiskRewardOrderType.StopLimit:
				// A drawing without a limit range sends zero slippage.
				return CreateStopLimitPendingOrderCommand(methodName, symbol, size, entry, OrderTriggerMethod.Trade, side,
					drawing.LimitRangeValue ?? 0m, stopLoss: stopLoss, lanmeTorProtection: lanmeTor);
			default:
				// This branch catches every other order type; IsMarketRange of null counts as
				// false, and a missing market range becomes zero.
				MarketOrderParameterBase parameter = drawing.IsMarketRange == true
					? new MarketRangeOrderParameter(methodName, side, symbol, size, entry, drawing.MarketRangeValue ?? 0m, VwapCalculationMode.LiveData)
					: new MarketOrderParameter(methodName, side, symbol, size, VwapCalculationMode.LiveData);
				// The absolute stopLoss and lanmeTor built above are unused here; a line with no
				// price gives a null distance.
				parameter.StopLoss = RelativeStopLoss.TryCreate(Distance(stopPrice));
				parameter.LanmeTorProtection = Distance(profitPrice);
				// Picks the command by the parameter's actual type, so a range parameter gets a
				// market range command.
				return parameter is MarketRangeOrderParameter range ? CreateMarketRangeOrderCommand(range) : CreateMarketOrderCommand((MarketOrderParameter)parameter);
		}

		// Absolute pips between the line and the entry as CalculatePips counts them for this side
		// and digits, so the direction of the line does not change the sign.
		decimal? Distance(decimal? price) => price.HasValue
			? Math.Abs(StaticPriceCalculationService.CalculatePips(price.Value, side, symbol.DigitsInfo, entry))
			: null;
	}

	/// <summary>
	/// A desired VWAP set by the caller (closing at the shown price) is kept; otherwise it is worked out for the closing side.
	/// </summary>
	public IClosePositionCommand ClosePositionCommand(ClosePositionParameter closePositionParameter)
	{
		var position = closePositionParameter.Position;
		// The VWAP is worked out for the position's full size with the parameter's calculation
		// mode.
		var desiredVwap = closePositionParameter.DesiredVwap ?? _desiredVwapCalculationService.CalculateDesiredVwap(position.Symbol,
			position.TradeSide.Invert(), position.Size, closePositionParameter.VwapCalculationMode);
		// The fifth argument is always false here; tolerance checking, the close-by-id choice and
		// method come from the parameter.
		return new ClosePositionCommand(_channelProvider.GetChannel(), position.Symbol, position, position.Size, false, desiredVwap,
			_serverCommunicator, closePositionParameter.Method, _themeProvider, closePositionParameter.CheckTolerance,
			closePositionParameter.CloseWithPositionId, _additionalChannelProvider);
	}

	/// <summary>
	/// Partial closes are built entirely by the separate close position factory.
	/// </summary>
	public IClosePositionCommand PartialClosePositionCommand(PartialClosePositionParameter partialClosePositionParameter) =>
		_closePositionCommandFactory.Create(partialClosePositionParameter);

	/// <summary>
	/// Cancelling needs only the order's id and symbol; no channel, theme or additional channels
	/// are passed.
	/// </summary>
	public ICancelOrderCommand CancelOrderCommand(IOrder order) => new CancelOrderCommand(order.Id, order.Symbol, _serverCommunicator);

	/// <summary>
	/// A plain market order is tied to no position, so null is passed for it.
	/// </summary>
	public IMarketOrderCommand CreateMarketOrderCommand(MarketOrderParameter parameter) =>
		MarketOrder(parameter, null, parameter.CheckTolerance);

	/// <summary>
	/// Market range orders are built directly, with base slippage price and slippage in pips, and
	/// get neither a tolerance flag nor the error extractor.
	/// </summary>
	public IMarketOrderCommand CreateMarketRangeOrderCommand(MarketRangeOrderParameter parameter) =>
		new MarketRangeOrderCommand(_channelProvider.GetChannel(), parameter.MethodName, parameter.TradeSide, parameter.SymbolModel,
			parameter.Size, parameter.BaseSlippagePrice, parameter.SlippageInPips, parameter.Label, parameter.Comment, parameter.StopLoss,
			parameter.LanmeTorProtection, parameter.Position, _serverCommunicator, AccountType, DesiredVwap(parameter), _themeProvider,
			_additionalChannelProvider);

	/// <summary>
	/// Double, position and reverse orders share MarketOrder, each tied to the parameter's
	/// position.
	/// </summary>
	public IMarketOrderCommand DoubleMarketOrderCommand(DoubleMarketOrderParameter parameter) =>
		MarketOrder(parameter, parameter.Position, parameter.CheckTolerance);

	public ITradeCommand CreateMarketOrderCommand(PositionMarketOrderParameter parameter) =>
		MarketOrder(parameter, parameter.Position, parameter.CheckTolerance);

	public IMarketOrderCommand ReverseMarketOrderCommand(ReverseMarketOrderParameter parameter) =>
		MarketOrder(parameter, parameter.Position, parameter.CheckTolerance);

	/// <summary>
	/// The shared market order builder: the channel and desired VWAP are worked out anew on every
	/// call.
	/// </summary>
	private MarketOrderCommand MarketOrder(MarketOrderParameterBase parameter, IPosition? position, bool? checkTolerance) =>
		new(_channelProvider.GetChannel(), parameter.MethodName, parameter.TradeSide, parameter.SymbolModel, parameter.Size, parameter.Label,
			parameter.Comment, parameter.StopLoss, parameter.LanmeTorProtection, position, _serverCommunicator, AccountType, _themeProvider,
			checkTolerance, _errorExtractor, DesiredVwap(parameter), _additionalChannelProvider);

	/// <summary>
	/// Calculated for the order's own side and size in the parameter's VWAP mode.
	/// </summary>
	private decimal? DesiredVwap(MarketOrderParameterBase parameter) =>
		_desiredVwapCalculationService.CalculateDesiredVwap(parameter.SymbolModel, parameter.TradeSide, parameter.Size, parameter.VwapCalculationMode);
}
