/*
 * Produces relative time text for a blotter item and recomputes it every minute, when the time
 * service becomes ready, when the user's time offset changes, or when the culture changes.
 * CalculateValue returns empty text until both the server UTC time and the user time are known.
 * For a future item it gives a countdown; otherwise it picks just now, minutes, yesterday, one
 * hour, hours, a date this year or a full date with year. Listeners and the timer are released in
 * Dispose.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Time;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.Blotter.ValueSources
{
    public class BlotterTimeValueSource : ValueSourcePerDependency<string>, IUserTimeOffsetChangedEventListener, IIsReadyChangedListener, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IBlotterItem _item;
        private readonly IShortMonthFormatService _shortMonthFormatService;
        private readonly IActiveStateMainThreadTimer _timer;
        private readonly IUserTimeService _timeService;

        /// <summary>
        /// The text is relative to now, so it is recalculated every minute, and when the time
        /// service becomes ready, the user's time offset changes or the culture changes.
        /// </summary>
        public BlotterTimeValueSource(IBlotterItem item,
                                      IUserTimeService timeService,
                                      IShortMonthFormatService shortMonthFormatService,
                                      IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
                                      ICurrentCultureService currentCultureService)
        {
            _item = item;
            _timeService = timeService;
            _shortMonthFormatService = shortMonthFormatService;
            _currentCultureService = currentCultureService;
            // The timer starts enabled with Invalidate as its callback; Dispose unhooks Tick and
            // disposes the timer.
            _timer = activeStateMainThreadTimerFactory.CreateActiveStateMainThreadTimer(Invalidate, TimeSpan.FromMinutes(1), isEnabled: true);
            _timeService.IsReadyChangedEvent.AddListener(this);
            _timeService.UserTimeOffsetChangedEvent.AddListener(this);
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        public override void Dispose()
        {
            _timer.Tick -= Invalidate;
            _timer.Dispose();
            _timeService.IsReadyChangedEvent.RemoveListener(this);
            _timeService.UserTimeOffsetChangedEvent.RemoveListener(this);
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
            base.Dispose();
        }

        public void OnCurrentCultureChanged()
        {
            Invalidate();
        }

        public void OnIsReadyChanged(IReadyStatusProvider sender)
        {
            // Only a change to ready triggers a recompute; a change to not ready leaves the last
            // text in place.
            if (_timeService.IsReady)
            {
                Invalidate();
            }
        }

        public void OnUserTimeOffsetChanged()
        {
            Invalidate();
        }

        protected override string CalculateValue()
        {
            var serverTime = _timeService.ServerUtcNow;
            var userDate = _timeService.UserNow;
            if (!userDate.HasValue || !serverTime.HasValue)
            {
                // While either time is unknown, the text is empty instead of failing.
                return string.Empty;
            }

            var serverDateTime = serverTime.Value;
            // The user's calendar date, compared later with the item's date in user time for the
            // yesterday check.
            var userTimeDate = userDate.Value.Date;
            if (serverDateTime < _item.UtcItemTime)
            {
                var leftTime = _item.UtcItemTime - serverDateTime;
                // A future item gets a countdown; for example, an item 90 seconds ahead gives 1
                // minute and one 30 seconds ahead gives the less-than-a-minute text.
                return FormatLeftTime(leftTime);
            }

            var passedTime = serverDateTime - _item.UtcItemTime;
            // Elapsed time is measured on the server clock, while the displayed dates and times
            // use the item time shifted into the user's offset.
            var itemTimeInUserTimeShift = _timeService.UtcToUserTime(_item.UtcItemTime);
            return FormatPassedTime(passedTime, userTimeDate, itemTimeInUserTimeShift);
        }

        private static string FormatLeftTime(TimeSpan leftTime)
        {
            // The cast truncates, so 5.9 minutes shows as 5.
            var leftMinutes = (int)leftTime.TotalMinutes;
            if (leftMinutes < 1)
            {
                return MobileStrings.InLessThanOneMin;
            }

            return string.Format(MobileStrings.In_0_Mins, leftMinutes);
        }

        private string FormatPassedTime(TimeSpan passedTime, DateTime userDate, DateTime itemTimeInUserTimeShift)
        {
            // Up to and including exactly one minute counts as just now; 1.5 minutes falls through
            // and shows as 1 minute.
            if (passedTime.TotalMinutes <= 1)
            {
                return MobileStrings.JustNow;
            }

            if (passedTime.TotalHours < 1)
            {
                return string.Format(MobileStrings._0_MinsPassed, (int)passedTime.TotalMinutes);
            }

            var itemDate = itemTimeInUserTimeShift.Date;
            // This check runs before the one-hour and hours checks. So an item at 22:00 seen at
            // 00:30 the next day (2.5 hours) shows as yesterday, not as 2 hours. Anything under
            // one hour is already handled above, even across midnight.
            if (userDate == itemDate.AddDays(1))
            {
                return FormatYesterdayTime(itemTimeInUserTimeShift);
            }

            if (passedTime.TotalHours < 2)
            {
                return MobileStrings.OneHourPassed;
            }

            // Between 2 and 24 hours the count is truncated, so 5.8 hours shows 5.
            if (passedTime.TotalHours < 24)
            {
                return FormatTodayTime(passedTime);
            }

            // From 24 hours on, the year of the user's date decides between the month-and-day
            // format and the full format with year.
            if (userDate.Year == itemDate.Year)
            {
                return FormatThisYearTime(itemTimeInUserTimeShift);
            }

            return FormatTimeWithYear(itemTimeInUserTimeShift);
        }

        private string FormatTimeWithYear(DateTime itemTimeInUserTimeShift)
        {
            // The arguments are the day, the short month name, the year, the 24-hour time, and the
            // short name of the user's offset, in that order, for the localized template.
            return
                string.Format(
                    MobileStrings.BlotterTimeWithYear,
                    itemTimeInUserTimeShift.Day.ToString(),
                    _shortMonthFormatService.Format(itemTimeInUserTimeShift.Month),
                    itemTimeInUserTimeShift.Year,
                    itemTimeInUserTimeShift.ToString(@"HH\:mm"),
                    _timeService.UserTimeOffset.GetShortOffsetName());
        }

        private string FormatThisYearTime(DateTime itemTimeInUserTimeShift)
        {
            return string.Format(MobileStrings.BlotterThisYearTime,
                _shortMonthFormatService.Format(itemTimeInUserTimeShift.Month),
                itemTimeInUserTimeShift.Day,
                itemTimeInUserTimeShift.ToString(@"HH\:mm"),
                _timeService.UserTimeOffset.GetShortOffsetName());
        }

        private static string FormatTodayTime(TimeSpan passedTime)
        {
            return string.Format(MobileStrings._0_HoursPassed, (int)passedTime.TotalHours);
        }

        private string FormatYesterdayTime(DateTime itemTimeInUserTimeShift)
        {
            return string.Format(MobileStrings.YersterdayAt_0_1, itemTimeInUserTimeShift.ToString(@"HH\:mm"),
                _timeService.UserTimeOffset.GetShortOffsetName());
        }
    }
}
