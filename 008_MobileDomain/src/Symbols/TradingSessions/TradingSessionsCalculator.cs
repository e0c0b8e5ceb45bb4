using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// The trading sessions service asked at the server's current time, in the symbol's schedule time zone. Ready while the
    /// server time is known; before that the device's clock stands in.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITradingSessionsCalculator))]
    public sealed class TradingSessionsCalculator : ReadyStatusWrapper, ITradingSessionsCalculator
    {
        private readonly ITimeService _timeService;
        private readonly ITradingSessionsService _tradingSessionsService;

        public TradingSessionsCalculator(ITimeService timeService, ITradingSessionsService tradingSessionsService)
            : base(timeService)
        {
            _timeService = timeService;
            _tradingSessionsService = tradingSessionsService;
        }

        public bool IsMarketOpenNow(ISymbol symbol) => _tradingSessionsService.IsMarketOpen(symbol, Now(symbol));

        public bool IsCurrentTradingIntervalForNow(ISymbol symbol, ISymbolTradingInterval interval) =>
            _tradingSessionsService.IsCurrentTradingInterval(symbol, Now(symbol), interval);

        public bool IsNextOpenTradingIntervalForNow(ISymbol symbol, ISymbolTradingInterval interval) =>
            _tradingSessionsService.IsNextTradingInterval(symbol, interval, Now(symbol));

        public TimeSpan GetTimeTillNextSession(ISymbol symbol) => _tradingSessionsService.GetTimeTillNextOpenSession(symbol, Now(symbol));

        public TimeSpan GetTimeTillCurrentSessionClosing(ISymbol symbol) =>
            _tradingSessionsService.GetTimeTillCurrentSessionClosing(symbol, Now(symbol));

        public DateTimeWithTimeZone GetStartTimeOfNextSession(ISymbol symbol) =>
            _tradingSessionsService.GetStartTimeOfNextSession(symbol, Now(symbol));

        /// <summary>
        /// The interval's dates in the current week of the symbol's schedule (weeks start on Sunday).
        /// </summary>
        public IDateTimeWithTimeZoneInterval GetSymbolTradingIntervalDateTimes(ISymbol symbol, ISymbolTradingInterval interval) =>
            interval.GetDateTimeInterval(Now(symbol).GetStartOfTheWeek(DayOfWeek.Sunday));

        /// <summary>
        /// The holidays that are on now or start within the next daysCount days, the earliest first; a recurring holiday
        /// counts at its dates near now.
        /// </summary>
        public IEnumerable<ISymbolHoliday> GetHolidaysForTheNextDays(ISymbol symbol, int daysCount)
        {
            var now = Now(symbol);
            var end = now.AddDays(daysCount);
            return (symbol.Holidays ?? Array.Empty<ISymbolHoliday>())
                .Select(holiday => (holiday, interval: holiday.GetIntervalsAround(now.DateTimeInUtc.Year)
                    .Where(i => i.EndTime > now && i.StartTime < end)
                    .OrderBy(i => i.StartTime)
                    .FirstOrDefault()))
                .Where(h => h.interval != null)
                .OrderBy(h => h.interval.StartTime)
                .Select(h => h.holiday)
                .ToArray();
        }

        private DateTimeWithTimeZone Now(ISymbol symbol)
        {
            var timeZone = symbol.ScheduleTimeZone ?? TimeZoneInfo.Utc;
            return _timeService.GetServerNowInTimeZone(timeZone) ?? DateTimeWithTimeZone.CreateFromUtc(DateTime.UtcNow, timeZone);
        }
    }
}
