/*
 * Finds the trading session in progress at a given time. A symbol is first packed into a payload,
 * then the payload overload runs. That overload returns null if the futures contract has expired,
 * if no interval covers the current second of the week, or if a holiday covers the time. Otherwise
 * it maps the week-relative interval onto the actual week and trims its end to the start of the
 * nearest holiday.
 */
using Core.Container;
using Mobile.Domain.Time;
using System;
using System.Linq;

namespace Mobile.Domain.Symbols.TradingSessions
{
    [Export(typeof(ICurrentTradingSessionService))]
    public class CurrentTradingSessionService : ICurrentTradingSessionService
    {
        public TradingSessionInfo? TryToGetCurrentTradingSessionInfo(ISymbol symbol, DateTimeWithTimeZone serverTime)
        {
            // Copying the symbol into a payload lets both overloads share one implementation.
            var symbolData = new SymbolTradingSessionPayload
            {
                MarketIsAlwaysOpen = symbol.MarketIsAlwaysOpen,
                TradingIntervals = symbol.TradingIntervals,
                Holidays = symbol.Holidays,
                FuturesExpirationDateTimeMinutesUtc = symbol.FuturesSettings.ExpirationDateTimeMinutesUtc,
                ScheduleTimeZone = symbol.ScheduleTimeZone
            };

            return TryToGetCurrentTradingSessionInfo(symbolData, serverTime);
        }

        public TradingSessionInfo? TryToGetCurrentTradingSessionInfo(ISymbolTradingSessionPayload symbolTradingSessionPayload, DateTimeWithTimeZone time)
        {
            if (IsSymbolExpired(symbolTradingSessionPayload, time))
            {
                return null;
            }

            // Intervals are matched by seconds from the start of the week, in the time's own zone.
            var tradingInterval = TryToGetCurrentSymbolTradingInterval(symbolTradingSessionPayload, time.GetSecondsFromStartOfTheWeek());
            if (tradingInterval == null)
            {
                return null;
            }
            // Sunday is the week start used to turn the week-relative interval back into dates.
            var startOfTheWeek = time.GetStartOfTheWeek(DayOfWeek.Sunday);
            var currentTradingSessionDateTimeInterval = tradingInterval.GetDateTimeInterval(startOfTheWeek);

            var nearestHolidayInterval = TryToGetNearestHolidayInterval(symbolTradingSessionPayload, time);
            if (nearestHolidayInterval == null)
            {
                return new TradingSessionInfo(tradingInterval, currentTradingSessionDateTimeInterval);
            }
            // Being inside a holiday means no current session, even if the weekly schedule is
            // open.
            if (nearestHolidayInterval.ContainsDateTime(time))
            {
                return null;
            }
            // The session's end is trimmed by the start of the nearest upcoming holiday.
            currentTradingSessionDateTimeInterval = currentTradingSessionDateTimeInterval.TrimEndTimeBy(nearestHolidayInterval.StartTime);
            return new TradingSessionInfo(tradingInterval, currentTradingSessionDateTimeInterval);
        }

        private static bool IsSymbolExpired(ISymbolTradingSessionPayload symbolTradingSessionPayload, DateTimeWithTimeZone time)
        {
            var expirationDateTimeMinutesUtc = symbolTradingSessionPayload.FuturesExpirationDateTimeMinutesUtc;

            if (expirationDateTimeMinutesUtc == null)
            {
                return false;
            }

            var expirationDateTimeSchedule = DateTimeWithTimeZone.CreateFromUtc(expirationDateTimeMinutesUtc.Value, symbolTradingSessionPayload.ScheduleTimeZone);

            // Expired when the expiration moment is at or before the given time; the expiration is
            // converted into the schedule time zone for the comparison.
            return expirationDateTimeSchedule <= time;
        }

        private static ISymbolTradingInterval? TryToGetCurrentSymbolTradingInterval(ISymbolTradingSessionPayload symbol, int serverNowInSymbolTimeZoneInWeekSeconds)
        {
            // Finds the first interval that contains now or starts after now. For intervals 0–100
            // and 200–300, now 150 picks the second one, which does not contain it, so the result
            // is null, and now 250 returns the second one.
            var tradingInterval = symbol.TradingIntervals.ToArray().FirstOrDefault(interval => interval.IsInside(serverNowInSymbolTimeZoneInWeekSeconds) || serverNowInSymbolTimeZoneInWeekSeconds < interval.StartSecond);
            if (tradingInterval == null)
            {
                return null;
            }
            return !tradingInterval.IsInside(serverNowInSymbolTimeZoneInWeekSeconds) ? null : tradingInterval;
        }

        private static IDateTimeWithTimeZoneInterval? TryToGetNearestHolidayInterval(ISymbolTradingSessionPayload symbol, DateTimeWithTimeZone serverTime)
        {
            // Holidays are materialized once before the nearest-holiday search.
            var holidaysArray = symbol.Holidays.ToArray();
            return holidaysArray.TryToGetNearestHolidayIntervalStartingFromDate(serverTime);
        }
    }
}
