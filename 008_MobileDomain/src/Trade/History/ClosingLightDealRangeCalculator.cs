/*
 * Works out date ranges for history filters in two ways. CalculateRangeInUserTime gives one
 * filter's range in the user's time zone; for most periods that range ends at now.
 * CalculateRangeForRequestIncludingCache gives the UTC span to request. For each filter,
 * GetRangeForSingleSettings starts the range at a user-time boundary converted through Utc and,
 * except for CustomRange, ends it at the supplied future instant. The method then returns the
 * earliest start and the latest end across all filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Extensions;
using Mobile.Domain.Time;
using Mobile.Domain.User;

namespace Mobile.Domain.Trade.History;

[Export(InstanceKind.SingleInstance, typeof(IClosingLightDealRangeCalculator))]
public sealed class ClosingLightDealRangeCalculator : IClosingLightDealRangeCalculator
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

    private readonly IUserTimeService _userTimeService;

    public ClosingLightDealRangeCalculator(IUserTimeService userTimeService)
    {
        _userTimeService = userTimeService;
    }

    public (DateTime, DateTime) CalculateRangeForRequestIncludingCache(DateTime nowInUserTime, DateTime futureUtc, DateTime registrationDateUtc, IEnumerable<IHistoryFilterSymbolSettings> allSettings)
    {
        // nowInUserTime must be local-kind, and the other two values must be UTC.
        DateTimeAssert.AssertLocal(ref nowInUserTime, nameof(CalculateRangeForRequestIncludingCache));
        DateTimeAssert.AssertUtc(ref futureUtc, nameof(CalculateRangeForRequestIncludingCache));
        DateTimeAssert.AssertUtc(ref registrationDateUtc, nameof(CalculateRangeForRequestIncludingCache));

        // Stops before any conversion if the user time service is not ready, because every start
        // is converted through it.
        _userTimeService.ThrowInvalidOperationExceptionIfNotReady("time service");

        // Flattening each range into its two ends lets Min and Max pick the overall bounds.
        // Example: a Today filter and a custom range covering an earlier week give that week's
        // start and the later of the two ends.
        var rangesForAllSettings = allSettings
            .Select(settings => GetRangeForSingleSettings(settings, nowInUserTime, futureUtc, registrationDateUtc))
            .SelectMany(s => new[] { s.From, s.To })
            .ToArray();

        // With no settings the array is empty and Min throws InvalidOperationException, so at
        // least one filter must be passed.
        var rangeMin = rangesForAllSettings.Min();
        var rangeMax = rangesForAllSettings.Max();

        return (rangeMin, rangeMax);
    }

    public (DateTime, DateTime) CalculateRangeInUserTime(
        DateTime settingsFromInUserTime,
        DateTime settingsToInUserTime,
        HistoryFilterPeriod historyFilterPeriod,
        DateTime nowInUserTime,
        DateTime accountRegistrationDateTimeInUserTime)
    {
        DateTimeAssert.AssertLocal(ref nowInUserTime, nameof(CalculateRangeInUserTime));
        DateTimeAssert.AssertLocal(ref settingsFromInUserTime, nameof(CalculateRangeInUserTime));
        DateTimeAssert.AssertLocal(ref settingsToInUserTime, nameof(CalculateRangeInUserTime));
        DateTimeAssert.AssertLocal(ref accountRegistrationDateTimeInUserTime, nameof(CalculateRangeInUserTime));

        switch (historyFilterPeriod)
        {
            case HistoryFilterPeriod.Today:
                // Today runs from midnight to the current moment, not to the end of the day.
                return (nowInUserTime.Date, nowInUserTime);

            case HistoryFilterPeriod.Yesterday:
                // Yesterday ends exactly at today's midnight.
                return (nowInUserTime.Date.AddDays(-1), nowInUserTime.Date);

            case HistoryFilterPeriod.CurrentWeek:
                return (nowInUserTime.ThisWeekMonday(), nowInUserTime);

            case HistoryFilterPeriod.CurrentMonth:
                return (nowInUserTime.TruncateToMonth(), nowInUserTime);

            case HistoryFilterPeriod.PreviousMonth:
                var currentMonthBegin = nowInUserTime.TruncateToMonth();

                // Example: now is 15 March 10:00, which gives 1 February 00:00 to 1 March 00:00.
                return (currentMonthBegin.AddMonths(-1), currentMonthBegin);

            case HistoryFilterPeriod.Last3Months:
                // Rolling periods keep the current time of day. AddMonths clamps the day, so 31
                // May minus three months is the last day of February.
                return (nowInUserTime.AddMonths(-3), nowInUserTime);

            case HistoryFilterPeriod.Last6Months:
                return (nowInUserTime.AddMonths(-6), nowInUserTime);

            case HistoryFilterPeriod.LastYear:
                return (nowInUserTime.AddMonths(-12), nowInUserTime);

            case HistoryFilterPeriod.AllHistory:
                return (accountRegistrationDateTimeInUserTime, nowInUserTime);

            case HistoryFilterPeriod.CustomRange:
                // A custom range covers whole days in user time, from the start of the first day
                // to the end of the last.
                return (settingsFromInUserTime.BeginningOfDay(), settingsToInUserTime.EndOfDay());

            default:
                throw new InvalidOperationException("Invalid history filter period");
        }
    }

    private (DateTime From, DateTime To) GetRangeForSingleSettings(IHistoryFilterSymbolSettings settings, DateTime nowInUserTime, DateTime futureUtc, DateTime accountCreatedUtc)
    {
        DateTimeAssert.AssertLocal(ref nowInUserTime, nameof(GetRangeForSingleSettings));
        DateTimeAssert.AssertUtc(ref futureUtc, nameof(GetRangeForSingleSettings));
        DateTimeAssert.AssertUtc(ref accountCreatedUtc, nameof(GetRangeForSingleSettings));

        // Bad inputs are only logged, and the calculation still goes on with them.
        if (accountCreatedUtc == default || nowInUserTime == default || accountCreatedUtc > Utc(nowInUserTime))
        {
            _logger.Info($"now: {nowInUserTime}, account created: {accountCreatedUtc}");
            _logger.Error("Wrong input parameters", false);
        }

        // Day-aligned starts use this user-time midnight, so the UTC start shifts with the user's
        // offset.
        var todayInUserTime = nowInUserTime.Date;

        switch (settings.Period)
        {
            case HistoryFilterPeriod.Today:
                return (Utc(todayInUserTime), futureUtc);

            case HistoryFilterPeriod.Yesterday:
                var yesterdayInUserTimeZone = todayInUserTime.Yesterday();

                return (Utc(yesterdayInUserTimeZone), futureUtc);

            case HistoryFilterPeriod.CurrentWeek:
                // The Monday is taken from today's midnight, not from the current moment.
                var thisWeekInUserTime = todayInUserTime.ThisWeekMonday();

                return (Utc(thisWeekInUserTime), futureUtc);

            case HistoryFilterPeriod.CurrentMonth:
                var monthBeginInUserTime = nowInUserTime.TruncateToMonth();

                return (Utc(monthBeginInUserTime), futureUtc);

            case HistoryFilterPeriod.PreviousMonth:
                var lastMonthInUserTime = LastMonth(nowInUserTime);

                return (Utc(lastMonthInUserTime), futureUtc);

            case HistoryFilterPeriod.Last3Months:
                // Unlike the user-time variant, rolling periods here start at the beginning of
                // that day.
                var threeMonthsAgoInUserTimeZone = nowInUserTime.AddMonths(-3).BeginningOfDay();

                return (Utc(threeMonthsAgoInUserTimeZone), futureUtc);

            case HistoryFilterPeriod.Last6Months:
                var sixMonthsAgoInUserTimeZone = nowInUserTime.AddMonths(-6).BeginningOfDay();

                return (Utc(sixMonthsAgoInUserTimeZone), futureUtc);

            case HistoryFilterPeriod.LastYear:
                var oneYearAgoInUserTimeZone = nowInUserTime.AddMonths(-12).BeginningOfDay();

                return (Utc(oneYearAgoInUserTimeZone), futureUtc);

            case HistoryFilterPeriod.CustomRange:
                // Custom dates are taken as UTC calendar days without user-time conversion. The
                // end moves to the next UTC midnight so the last day is fully covered. Example:
                // from 3 June 14:00Z to 5 June 09:00Z gives 3 June 00:00Z to 6 June 00:00Z.
                var fromDateSettingsUtc = settings.FromDateUtc.Date;
                var toDateSettingsUtc = settings.ToDateUtc.Date.AddDays(1);

                return (fromDateSettingsUtc, toDateSettingsUtc);

            case HistoryFilterPeriod.AllHistory:
                // All history starts at the UTC registration time itself, not at a day boundary.
                return (accountCreatedUtc, futureUtc);

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private DateTime Utc(in DateTime dateTimeInUserTimeZone)
    {
        DateTimeAssert.AssertLocal(in dateTimeInUserTimeZone, nameof(Utc));

        return _userTimeService.UserTimeToUtc(dateTimeInUserTimeZone);
    }

    private static DateTime LastMonth(in DateTime date)
    {
        // Stepping back one day from the month's first day lands in the previous month, whose
        // first day is then taken. Example: 15 March goes to 1 March, then to 28 or 29 February,
        // then to 1 February.
        var lastMonth = date.TruncateToMonth() - TimeSpanBuilder.Days(1);

        return lastMonth.TruncateToMonth();
    }
}
