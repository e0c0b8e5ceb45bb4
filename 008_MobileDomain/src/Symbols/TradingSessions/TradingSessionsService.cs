using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// A symbol's market hours: its trading intervals are seconds from Sunday 00:00 in the schedule's time zone (end
    /// exclusive), holidays close the market (a recurring one every year on the same dates), and a futures symbol closes
    /// for good at its expiration.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITradingSessionsService))]
    public sealed class TradingSessionsService : ITradingSessionsService
    {
        private const int SecondsPerWeek = 7 * 24 * 60 * 60;

        public bool IsMarketOpen(ISymbol symbol, DateTimeWithTimeZone serverTime) =>
            IsOpen(symbol.MarketIsAlwaysOpen, null, symbol.ScheduleTimeZone, symbol.TradingIntervals, symbol.Holidays, serverTime);

        public bool IsMarketOpen(ISymbolTradingSessionPayload payload, DateTimeWithTimeZone time) =>
            IsOpen(payload.MarketIsAlwaysOpen, payload.FuturesExpirationDateTimeMinutesUtc, payload.ScheduleTimeZone, payload.TradingIntervals,
                payload.Holidays, time);

        public bool IsCurrentTradingInterval(ISymbol symbol, DateTimeWithTimeZone serverTime, ISymbolTradingInterval interval) =>
            Contains(interval, InZone(serverTime, symbol.ScheduleTimeZone).GetSecondsFromStartOfTheWeek());

        /// <summary>
        /// The interval that starts next after the given time (the first of the week when none starts later this week).
        /// </summary>
        public bool IsNextTradingInterval(ISymbol symbol, ISymbolTradingInterval interval, DateTimeWithTimeZone serverTime)
        {
            var second = InZone(serverTime, symbol.ScheduleTimeZone).GetSecondsFromStartOfTheWeek();
            var next = symbol.TradingIntervals.OrderBy(i => (i.StartSecond - second + SecondsPerWeek) % SecondsPerWeek)
                .FirstOrDefault(i => i.StartSecond != second);
            return next != null && next.StartSecond == interval.StartSecond && next.EndSecond == interval.EndSecond;
        }

        public TimeSpan GetTimeTillNextOpenSession(ISymbol symbol, DateTimeWithTimeZone serverTime) =>
            IsMarketOpen(symbol, serverTime) ? TimeSpan.Zero : GetStartTimeOfNextSession(symbol, serverTime) - serverTime;

        /// <summary>
        /// Zero when the market is closed; otherwise till the end of the open stretch (adjoining intervals run on), or till a
        /// holiday that starts before it.
        /// </summary>
        public TimeSpan GetTimeTillCurrentSessionClosing(ISymbol symbol, DateTimeWithTimeZone serverTime)
        {
            if (!IsMarketOpen(symbol, serverTime) || symbol.MarketIsAlwaysOpen)
            {
                return TimeSpan.Zero;
            }

            var time = InZone(serverTime, symbol.ScheduleTimeZone);
            var weekStart = time.GetStartOfTheWeek(DayOfWeek.Sunday);
            var end = time;
            // Within two weeks an open stretch ends, or the market never closes by its intervals.
            for (var step = 0; step < 2 * symbol.TradingIntervals.Count() + 1; step++)
            {
                var second = (int)(end - weekStart).TotalSeconds;
                var interval = symbol.TradingIntervals.FirstOrDefault(i => Contains(i, second % SecondsPerWeek));
                if (interval == null)
                {
                    break;
                }

                end = weekStart.AddSeconds(second - second % SecondsPerWeek + interval.EndSecond);
            }

            var holidayStart = symbol.Holidays.Select(h => HolidayIn(h, time.DateTime.Year)).Where(h => h.StartTime > time)
                .Select(h => (DateTimeWithTimeZone?)h.StartTime).Min();
            var closing = holidayStart is { } start && start < end ? start : end;
            return closing - serverTime;
        }

        /// <summary>
        /// The first interval start or holiday end after the given time at which the market is open; the given time when it
        /// is open already.
        /// </summary>
        public DateTimeWithTimeZone GetStartTimeOfNextSession(ISymbol symbol, DateTimeWithTimeZone serverTime)
        {
            if (IsMarketOpen(symbol, serverTime))
            {
                return serverTime;
            }

            var time = InZone(serverTime, symbol.ScheduleTimeZone);
            var weekStart = time.GetStartOfTheWeek(DayOfWeek.Sunday);
            var candidates = new List<DateTimeWithTimeZone>();
            for (var week = 0; week < 53; week++)
            {
                candidates.AddRange(symbol.TradingIntervals.Select(i => weekStart.AddDays(7 * week).AddSeconds(i.StartSecond)));
            }

            candidates.AddRange(symbol.Holidays.Select(h => HolidayIn(h, time.DateTime.Year).EndTime.AddSeconds(1)));
            return candidates.Where(c => c > time && IsMarketOpen(symbol, c)).DefaultIfEmpty(DateTimeWithTimeZone.MinValue).Min();
        }

        private static bool IsOpen(bool alwaysOpen, DateTime? expirationUtc, TimeZoneInfo timeZone, IEnumerable<ISymbolTradingInterval> intervals,
            IEnumerable<ISymbolHoliday> holidays, DateTimeWithTimeZone time)
        {
            if (expirationUtc is { } expiration && time.DateTimeInUtc >= expiration)
            {
                return false;
            }

            if (alwaysOpen)
            {
                return true;
            }

            var local = InZone(time, timeZone);
            if (holidays.Any(h => HolidayIn(h, local.DateTime.Year).ContainsDateTime(local)))
            {
                return false;
            }

            var second = local.GetSecondsFromStartOfTheWeek();
            return intervals.Any(i => Contains(i, second));
        }

        private static bool Contains(ISymbolTradingInterval interval, int secondOfWeek) =>
            secondOfWeek >= interval.StartSecond && secondOfWeek < interval.EndSecond;

        private static DateTimeWithTimeZone InZone(DateTimeWithTimeZone time, TimeZoneInfo timeZone) =>
            DateTimeWithTimeZone.CreateFromUtc(time.DateTimeInUtc, timeZone ?? TimeZoneInfo.Utc);

        /// <summary>
        /// A recurring holiday falls in the given year; any other one stays where it is.
        /// </summary>
        private static IDateTimeWithTimeZoneInterval HolidayIn(ISymbolHoliday holiday, int year) =>
            holiday.IsRecurring
                ? new DateTimeWithTimeZoneInterval(holiday.StartTime.MoveToYear(year), holiday.EndTime.MoveToYear(year + holiday.EndTime.DateTime.Year - holiday.StartTime.DateTime.Year))
                : holiday;
    }
}
