using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// A trading session of a symbol: the weekly trading interval it comes from and the dates it
    /// covers, with holidays cut off.
    /// </summary>
    public class TradingSessionInfo
    {
        public TradingSessionInfo(ISymbolTradingInterval tradingInterval, IDateTimeWithTimeZoneInterval dateTimeInterval)
        {
            TradingInterval = tradingInterval;
            DateTimeInterval = dateTimeInterval;
        }

        public ISymbolTradingInterval TradingInterval { get; }

        public IDateTimeWithTimeZoneInterval DateTimeInterval { get; }

        public DateTimeWithTimeZone StartTime => DateTimeInterval.StartTime;

        public DateTimeWithTimeZone EndTime => DateTimeInterval.EndTime;
    }
}
