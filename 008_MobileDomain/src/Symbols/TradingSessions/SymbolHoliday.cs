using System;
using Mobile.Domain.Time;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// A period when the market of a symbol is closed. A recurring holiday repeats every year on
    /// the same dates.
    /// </summary>
    public class SymbolHoliday : DateTimeWithTimeZoneInterval, ISymbolHoliday
    {
        public SymbolHoliday(string name, DateTimeWithTimeZone startTime, DateTimeWithTimeZone endTime, bool isRecurring,
            TimeZoneInfo scheduledTimeZone)
            : base(startTime, endTime)
        {
            Name = name;
            IsRecurring = isRecurring;
            ScheduledTimeZone = scheduledTimeZone;
        }

        public string Name { get; }

        public bool IsRecurring { get; }

        public TimeZoneInfo ScheduledTimeZone { get; }

        /// <summary>
        /// Builds a holiday from UTC dates. Without an end the holiday lasts until the end of its
        /// start day in the schedule time zone.
        /// </summary>
        public static SymbolHoliday CreateFromUtcDates(string name, DateTime startTimeInUtc, DateTime? endTimeInUtc,
            bool isRecurring, TimeZoneInfo timeZoneInfo)
        {
            var timeZone = timeZoneInfo ?? TimeZoneInfo.Utc;
            var start = DateTimeWithTimeZone.CreateFromUtc(DateTime.SpecifyKind(startTimeInUtc, DateTimeKind.Utc), timeZone);
            DateTimeWithTimeZone end;
            if (endTimeInUtc is { } endUtc)
            {
                end = DateTimeWithTimeZone.CreateFromUtc(DateTime.SpecifyKind(endUtc, DateTimeKind.Utc), timeZone);
            }
            else
            {
                var nextDay = DateTime.SpecifyKind(start.DateTime.Date.AddDays(1), DateTimeKind.Unspecified);
                end = new DateTimeWithTimeZone(nextDay, timeZone);
            }

            return new SymbolHoliday(name, start, end, isRecurring, timeZone);
        }

        public override string ToString() => $"{Name}: {StartTime.DateTime:O} - {EndTime.DateTime:O}{(IsRecurring ? " yearly" : string.Empty)}";
    }
}
