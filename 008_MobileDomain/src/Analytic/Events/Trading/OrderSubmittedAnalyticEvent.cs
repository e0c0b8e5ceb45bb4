/*
 * Positional analytic event record with the same fields and marker interfaces as
 * OrderAcceptedAnalyticEvent, so the two differ only by type.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Analytic.Events.Trading;

public sealed record OrderSubmittedAnalyticEvent(
    string SymbolName,
    decimal Volume,
    string OrderType,
    string MethodName,
    ICIdTraderAccount Account,
    TradeSide Direction,
    bool IsClosingOrder,
    bool HasStopLoss,
    bool HasLanmeTor)
	: IAnalyticLoggedInEvent,
		IAnalyticSingleEvent;
