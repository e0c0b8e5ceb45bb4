/*
 * Single source for trade commands: order and position modification, limit, stop and stop-limit
 * pending orders, orders built from risk-reward drawings, full and partial closes, cancellation
 * and several market-order variants. Each method returns a command object rather than a result, so
 * callers run it separately, and readiness is reported through IReadyStatusProvider.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Delete;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading;

public interface ITradeCommandFactory : IReadyStatusProvider
{
	/// <summary>
	/// Receives the full desired state of the order (entry price, size, expiration, trigger method,
	/// protections, slippage); the resulting command exposes ModifiedFields.
	/// </summary>
	IModifyOrderCommand ModifyOrderCommand(
		IOrder order,
		decimal entryPrice,
		Size size,
		DateTime? expirationTime,
		OrderTriggerMethod? stopTriggerMethod,
		IStopLoss? stopLoss, 
		LanmeTorProtection? lanmeTorProtection,
		decimal? slippageInPips);
	
	/// <summary>
	/// The take profit is a plain nullable decimal here, unlike the LanmeTorProtection type used
	/// for orders, while the stop loss is absolute and required.
	/// </summary>
	IModifyPositionCommand ModifyPositionCommand(
		IPosition position,
		AbsoluteStopLoss absoluteStopLoss,
		decimal? lanmeTorProtection);

	/// <summary>
	/// Limit orders take neither a trigger method nor slippage; expiration, label, comment and both
	/// protections are optional and default to null.
	/// </summary>
	ICreatePendingOrderCommand CreateLimitPendingOrderCommand(
		string methodName,
		ISymbol symbol,
		Size size,
		decimal price,
		TradeSide tradeSide,
		DateTime? expirationDate = null,
		string? label = null,
		string? comment = null,
		IStopLoss? stopLoss = null,
		LanmeTorProtection? lanmeTorProtection = null);

	/// <summary>
	/// Same as the limit variant plus an optional stop trigger method, which is placed before
	/// tradeSide.
	/// </summary>
	ICreatePendingOrderCommand CreateStopPendingOrderCommand(
		string methodName,
		ISymbol symbol,
		Size size,
		decimal price,
		OrderTriggerMethod? stopTriggerMethod,
		TradeSide tradeSide,
		DateTime? expirationDate = null,
		string? label = null,
		string? comment = null,
		IStopLoss? stopLoss = null,
		LanmeTorProtection? lanmeTorProtection = null);

	/// <summary>
	/// Unlike the other pending variants, slippageInPips is required here and comes before the
	/// optional parameters.
	/// </summary>
	ICreatePendingOrderCommand CreateStopLimitPendingOrderCommand(
		string methodName,
		ISymbol symbol,
		Size size,
		decimal price,
		OrderTriggerMethod? stopTriggerMethod,
		TradeSide tradeSide,
		decimal slippageInPips,
		DateTime? expirationDate = null,
		string? label = null,
		string? comment = null,
		IStopLoss? stopLoss = null,
		LanmeTorProtection? lanmeTorProtection = null);

	/// <summary>
	/// Builds the order from a risk-reward drawing, with size and symbol supplied separately; the
	/// result is a plain create-order command, not a pending one.
	/// </summary>
	ICreateOrderCommand CreateOrderFromRiskRewardCommand(
		IMainThreadRiskRewardDrawing drawing,
		Size size,
		ISymbol symbol);

	/// <summary>
	/// Full and partial closes return the same IClosePositionCommand and differ only in their
	/// parameter type.
	/// </summary>
	IClosePositionCommand ClosePositionCommand(ClosePositionParameter closePositionParameter);

	IClosePositionCommand PartialClosePositionCommand(PartialClosePositionParameter partialClosePositionParameter);

	/// <summary>
	/// Takes the order itself, while the resulting ICancelOrderCommand exposes only its id.
	/// </summary>
	ICancelOrderCommand CancelOrderCommand(IOrder order);
	/// <summary>
	/// These market variants return IMarketOrderCommand; the PositionMarketOrderParameter overload
	/// returns only ITradeCommand, so market-specific members are not reachable through it.
	/// </summary>
	IMarketOrderCommand CreateMarketOrderCommand(MarketOrderParameter parameter);
	IMarketOrderCommand CreateMarketRangeOrderCommand(MarketRangeOrderParameter parameter);
	IMarketOrderCommand DoubleMarketOrderCommand(DoubleMarketOrderParameter parameter);

	/// <summary>
	/// It's a new command which combines market order with the margin stop out rules.
	/// </summary>
	ITradeCommand CreateMarketOrderCommand(PositionMarketOrderParameter parameter);

	/// <summary>
	/// Reverse, like the double variant, returns IMarketOrderCommand built from its own parameter
	/// type.
	/// </summary>
	IMarketOrderCommand ReverseMarketOrderCommand(ReverseMarketOrderParameter parameter);
}
