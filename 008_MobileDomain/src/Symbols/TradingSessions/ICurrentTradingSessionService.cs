/*
 * Returns the current trading session info, or null, either for a symbol or for a raw session
 * payload, at a given time.
 */
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface ICurrentTradingSessionService
    {
        TradingSessionInfo? TryToGetCurrentTradingSessionInfo(ISymbol symbol, DateTimeWithTimeZone serverTime);

        TradingSessionInfo? TryToGetCurrentTradingSessionInfo(ISymbolTradingSessionPayload symbolTradingSessionPayload, DateTimeWithTimeZone time);
    }
}
