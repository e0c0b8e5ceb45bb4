using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// Represents (but not restricted to) data from Symbol object that is essential to determine whether TS is open or not
    /// </summary>
    public interface ISymbolTradingSessionPayload
    {
        /// <summary>
        /// When true, the intervals and holidays do not decide whether the market is open.
        /// </summary>
        bool MarketIsAlwaysOpen { get; }

        /// <summary>
        /// Время истечения срока действия Фьючерса в UTC
        /// </summary>
        DateTime? FuturesExpirationDateTimeMinutesUtc { get; }

        /// <summary>
        /// TradingIntervals and Holidays are read in this time zone.
        /// </summary>
        TimeZoneInfo ScheduleTimeZone { get; }

        IEnumerable<ISymbolTradingInterval> TradingIntervals { get; }

        IEnumerable<ISymbolHoliday> Holidays { get; }

    }
}
