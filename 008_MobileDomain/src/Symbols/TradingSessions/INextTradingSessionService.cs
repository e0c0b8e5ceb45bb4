/*
 * Returns the next trading session info, or null, for a symbol from a given time.
 */
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface INextTradingSessionService
    {
        TradingSessionInfo? GetNextTradingSessionInfo(ISymbol symbol, DateTimeWithTimeZone dateTime);
    }
}
