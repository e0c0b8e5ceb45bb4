/*
 * Positional analytic event record holding an order's symbol, volume, type, method name, account,
 * side and three boolean flags, marked as a logged-in single event.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Analytic.Events.Trading;

public sealed record OrderAcceptedAnalyticEvent(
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
