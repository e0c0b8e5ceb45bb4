/*
 * Maps each supported TimeFrame to its group, to a length in minutes and back, and to localized
 * short and long labels, and snaps a date to the open time of the bar that contains it. Every
 * switch covers the same 26 frames and throws for any other value. The snapping picks its rule by
 * the group from GetTimeFrameType and uses a 17:00 restart hour and fixed 7-hour shifts. Two
 * minute tables exist and differ only for Monthly, so which one a caller uses matters.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.TrendBars
{
    public static class TimeFrameExtensions
    {
        /// <summary>
        /// Hour of day from which minute and hour bars count. Hour frames are aligned to multiples
        /// of their length measured from 17:00.
        /// </summary>
        private const int _5PM = 17;

        /// <summary>
        /// Groups the 26 frames into 14 minute, 7 hour, 3 day and 2 large frames. Any other value,
        /// such as an int cast to TimeFrame, throws ArgumentOutOfRangeException, and the snapping
        /// method relies on that to reject unknown frames.
        /// </summary>
        public static TimeFrameType GetTimeFrameType(this TimeFrame timeFrame)
        {
            switch (timeFrame)
            {
                case TimeFrame.Minute:
                case TimeFrame.Minute2:
                case TimeFrame.Minute3:
                case TimeFrame.Minute4:
                case TimeFrame.Minute5:
                case TimeFrame.Minute6:
                case TimeFrame.Minute7:
                case TimeFrame.Minute8:
                case TimeFrame.Minute9:
                case TimeFrame.Minute10:
                case TimeFrame.Minute15:
                case TimeFrame.Minute20:
                case TimeFrame.Minute30:
                case TimeFrame.Minute45:
                    return TimeFrameType.MinutesTimeFrame;

                case TimeFrame.Hour:
                case TimeFrame.Hour2:
                case TimeFrame.Hour3:
                case TimeFrame.Hour4:
                case TimeFrame.Hour6:
                case TimeFrame.Hour8:
                case TimeFrame.Hour12:
                    return TimeFrameType.HoursTimeFrame;

                case TimeFrame.Daily:
                case TimeFrame.Day2:
                case TimeFrame.Day3:
                    return TimeFrameType.DaysTimeFrame;

                case TimeFrame.Weekly:
                case TimeFrame.Monthly:
                    return TimeFrameType.LargeTimeFrame;

                default:
                    throw new ArgumentOutOfRangeException(nameof(timeFrame));
            }
        }

        /// <summary>
        /// Lifts ToMinutes to nullable frames: null stays null, and any other value is converted
        /// and can throw just as the non-nullable form does.
        /// </summary>
        public static int? ToMinutes(this TimeFrame? timeFrame)
        {
            if (timeFrame == null)
            {
                return null;
            }

            return ToMinutes(timeFrame.Value);
        }

        /// <summary>
        /// Orders frames by their ToMinutes length, so Hour2 (120) sorts after Minute45 (45). Like
        /// any CompareTo, only the sign of the result carries meaning.
        /// </summary>
        public static int CompareByMinutesTo(this TimeFrame x, TimeFrame y)
        {
            return x.ToMinutes().CompareTo(y.ToMinutes());
        }

        /// <summary>
        /// Length used for comparison and by the inverse FromMinutesToTimeFrame. Here Monthly
        /// counts as 30 days (43200), unlike in GetLengthInMinutes.
        /// </summary>
        public static int ToMinutes(this TimeFrame timeFrame)
        {
            switch (timeFrame)
            {
                case TimeFrame.Minute:
                    return 1;
                case TimeFrame.Minute2:
                    return 2;
                case TimeFrame.Minute3:
                    return 3;
                case TimeFrame.Minute4:
                    return 4;
                case TimeFrame.Minute5:
                    return 5;
                case TimeFrame.Minute6:
                    return 6;
                case TimeFrame.Minute7:
                    return 7;
                case TimeFrame.Minute8:
                    return 8;
                case TimeFrame.Minute9:
                    return 9;
                case TimeFrame.Minute10:
                    return 10;
                case TimeFrame.Minute15:
                    return 15;
                case TimeFrame.Minute20:
                    return 20;
                case TimeFrame.Minute30:
                    return 30;
                case TimeFrame.Minute45:
                    return 45;

                case TimeFrame.Hour:
                    return 60;
                case TimeFrame.Hour2:
                    return 120;
                case TimeFrame.Hour3:
                    return 180;
                case TimeFrame.Hour4:
                    return 240;
                case TimeFrame.Hour6:
                    return 360;
                case TimeFrame.Hour8:
                    return 480;
                case TimeFrame.Hour12:
                    return 720;

                case TimeFrame.Daily:
                    return 1440;
                case TimeFrame.Day2:
                    return 2880;
                case TimeFrame.Day3:
                    return 4320;

                case TimeFrame.Weekly:
                    return 10080;

                case TimeFrame.Monthly:
                    // 30 × 1440, which FromMinutesToTimeFrame maps back to Monthly.
                    return 43200;

                default:
                    throw new ArgumentOutOfRangeException(nameof(timeFrame));
            }
        }

        /// <summary>
        /// Inverse of ToMinutes for exactly its 26 values. Any other count throws
        /// ArgumentOutOfRangeException, including an in-between value such as 25 and the 44640 that
        /// GetLengthInMinutes gives for Monthly.
        /// </summary>
        public static TimeFrame FromMinutesToTimeFrame(this int minutes)
        {
            switch (minutes)
            {
                case 1:
                    return TimeFrame.Minute;
                case 2:
                    return TimeFrame.Minute2;
                case 3:
                    return TimeFrame.Minute3;
                case 4:
                    return TimeFrame.Minute4;
                case 5:
                    return TimeFrame.Minute5;
                case 6:
                    return TimeFrame.Minute6;
                case 7:
                    return TimeFrame.Minute7;
                case 8:
                    return TimeFrame.Minute8;
                case 9:
                    return TimeFrame.Minute9;
                case 10:
                    return TimeFrame.Minute10;
                case 15:
                    return TimeFrame.Minute15;
                case 20:
                    return TimeFrame.Minute20;
                case 30:
                    return TimeFrame.Minute30;
                case 45:
                    return TimeFrame.Minute45;

                case 60:
                    return TimeFrame.Hour;
                case 120:
                    return TimeFrame.Hour2;
                case 180:
                    return TimeFrame.Hour3;
                case 240:
                    return TimeFrame.Hour4;
                case 360:
                    return TimeFrame.Hour6;
                case 480:
                    return TimeFrame.Hour8;
                case 720:
                    return TimeFrame.Hour12;

                case 1440:
                    return TimeFrame.Daily;
                case 2880:
                    return TimeFrame.Day2;
                case 4320:
                    return TimeFrame.Day3;

                case 10080:
                    return TimeFrame.Weekly;

                case 43200:
                    return TimeFrame.Monthly;

                default:
                    throw new ArgumentOutOfRangeException(nameof(minutes));
            }
        }

        /// <summary>
        /// Returns the localized short label for a frame. An unlisted value throws
        /// InvalidOperationException rather than the ArgumentOutOfRangeException that the numeric
        /// maps use.
        /// </summary>
        public static string ToShortName(this TimeFrame timeFrame)
        {
            switch (timeFrame)
            {
                case TimeFrame.Minute:
                    return LocalizedStrings.MobileStrings._1MinutePeriod;
                case TimeFrame.Minute2:
                    return LocalizedStrings.MobileStrings._2MinutePeriod;
                case TimeFrame.Minute3:
                    return LocalizedStrings.MobileStrings._3MinutePeriod;
                case TimeFrame.Minute4:
                    return LocalizedStrings.MobileStrings._4MinutePeriod;
                case TimeFrame.Minute5:
                    return LocalizedStrings.MobileStrings._5MinutePeriod;
                case TimeFrame.Minute6:
                    return LocalizedStrings.MobileStrings._6MinutePeriod;
                case TimeFrame.Minute7:
                    return LocalizedStrings.MobileStrings._7MinutePeriod;
                case TimeFrame.Minute8:
                    return LocalizedStrings.MobileStrings._8MinutePeriod;
                case TimeFrame.Minute9:
                    return LocalizedStrings.MobileStrings._9MinutePeriod;
                case TimeFrame.Minute10:
                    return LocalizedStrings.MobileStrings._10MinutePeriod;
                case TimeFrame.Minute15:
                    return LocalizedStrings.MobileStrings._15MinutePeriod;
                case TimeFrame.Minute20:
                    return LocalizedStrings.MobileStrings._20MinutePeriod;
                case TimeFrame.Minute30:
                    return LocalizedStrings.MobileStrings._30MinutePeriod;
                case TimeFrame.Minute45:
                    return LocalizedStrings.MobileStrings._45MinutePeriod;

                case TimeFrame.Hour:
                    return LocalizedStrings.MobileStrings._1HourPeriod;
                case TimeFrame.Hour2:
                    return LocalizedStrings.MobileStrings._2HourPeriod;
                case TimeFrame.Hour3:
                    return LocalizedStrings.MobileStrings._3HourPeriod;
                case TimeFrame.Hour4:
                    return LocalizedStrings.MobileStrings._4HourPeriod;
                case TimeFrame.Hour6:
                    return LocalizedStrings.MobileStrings._6HourPeriod;
                case TimeFrame.Hour8:
                    return LocalizedStrings.MobileStrings._8HourPeriod;
                case TimeFrame.Hour12:
                    return LocalizedStrings.MobileStrings._12HourPeriod;

                case TimeFrame.Daily:
                    return LocalizedStrings.MobileStrings._1DayPeriod;
                case TimeFrame.Day2:
                    return LocalizedStrings.MobileStrings._2DayPeriod;
                case TimeFrame.Day3:
                    return LocalizedStrings.MobileStrings._3DayPeriod;

                case TimeFrame.Weekly:
                    return LocalizedStrings.MobileStrings._1WeekPeriod;

                case TimeFrame.Monthly:
                    return LocalizedStrings.MobileStrings._1MonthPeriod;

                default:
                    throw new InvalidOperationException("not found " + timeFrame);
            }
        }

        /// <summary>
        /// The short name shown on time frame buttons, as ToShortName.
        /// </summary>
        public static string ToShortDisplayName(this TimeFrame timeFrame) => timeFrame.ToShortName();

        /// <summary>
        /// Localized long label, matched case by case with ToShortName. An unlisted value likewise
        /// throws InvalidOperationException with the frame in the message.
        /// </summary>
        public static string ToLongName(this TimeFrame timeFrame)
        {
            switch (timeFrame)
            {
                case TimeFrame.Minute:
                    return LocalizedStrings.MobileStrings.Chart_1Minute;
                case TimeFrame.Minute2:
                    return LocalizedStrings.MobileStrings.Chart_2Minutes;
                case TimeFrame.Minute3:
                    return LocalizedStrings.MobileStrings.Chart_3Minutes;
                case TimeFrame.Minute4:
                    return LocalizedStrings.MobileStrings.Chart_4Minutes;
                case TimeFrame.Minute5:
                    return LocalizedStrings.MobileStrings.Chart_5Minutes;
                case TimeFrame.Minute6:
                    return LocalizedStrings.MobileStrings.Chart_6Minutes;
                case TimeFrame.Minute7:
                    return LocalizedStrings.MobileStrings.Chart_7Minutes;
                case TimeFrame.Minute8:
                    return LocalizedStrings.MobileStrings.Chart_8Minutes;
                case TimeFrame.Minute9:
                    return LocalizedStrings.MobileStrings.Chart_9Minutes;
                case TimeFrame.Minute10:
                    return LocalizedStrings.MobileStrings.Chart_10Minutes;
                case TimeFrame.Minute15:
                    return LocalizedStrings.MobileStrings.Chart_15Minutes;
                case TimeFrame.Minute20:
                    return LocalizedStrings.MobileStrings.Chart_20Minutes;
                case TimeFrame.Minute30:
                    return LocalizedStrings.MobileStrings.Chart_30Minutes;
                case TimeFrame.Minute45:
                    return LocalizedStrings.MobileStrings.Chart_45Minutes;

                case TimeFrame.Hour:
                    return LocalizedStrings.MobileStrings.Chart_1Hour;
                case TimeFrame.Hour2:
                    return LocalizedStrings.MobileStrings.Chart_2Hours;
                case TimeFrame.Hour3:
                    return LocalizedStrings.MobileStrings.Chart_3Hours;
                case TimeFrame.Hour4:
                    return LocalizedStrings.MobileStrings.Chart_4Hours;
                case TimeFrame.Hour6:
                    return LocalizedStrings.MobileStrings.Chart_6Hours;
                case TimeFrame.Hour8:
                    return LocalizedStrings.MobileStrings.Chart_8Hours;
                case TimeFrame.Hour12:
                    return LocalizedStrings.MobileStrings.Chart_12Hours;

                case TimeFrame.Daily:
                    return LocalizedStrings.MobileStrings.Chart_Daily;
                case TimeFrame.Day2:
                    return LocalizedStrings.MobileStrings.Chart_2Days;
                case TimeFrame.Day3:
                    return LocalizedStrings.MobileStrings.Chart_3Days;

                case TimeFrame.Weekly:
                    return LocalizedStrings.MobileStrings.Chart_Weekly;

                case TimeFrame.Monthly:
                    return LocalizedStrings.MobileStrings.Chart_Monthly;

                default:
                    throw new InvalidOperationException("not found " + timeFrame);
            }
        }

        /// <summary>
        /// Bar length used by the snapping method. It equals ToMinutes except that Monthly is 31
        /// days (44640). The default case throws without a parameter name.
        /// </summary>
        public static int GetLengthInMinutes(this TimeFrame timeFrame)
        {
            switch (timeFrame)
            {
                case TimeFrame.Minute:
                    return 1;
                case TimeFrame.Minute2:
                    return 2;
                case TimeFrame.Minute3:
                    return 3;
                case TimeFrame.Minute4:
                    return 4;
                case TimeFrame.Minute5:
                    return 5;
                case TimeFrame.Minute6:
                    return 6;
                case TimeFrame.Minute7:
                    return 7;
                case TimeFrame.Minute8:
                    return 8;
                case TimeFrame.Minute9:
                    return 9;
                case TimeFrame.Minute10:
                    return 10;
                case TimeFrame.Minute15:
                    return 15;
                case TimeFrame.Minute20:
                    return 20;
                case TimeFrame.Minute30:
                    return 30;
                case TimeFrame.Minute45:
                    return 45;

                case TimeFrame.Hour:
                    return 60;
                case TimeFrame.Hour2:
                    return 120;
                case TimeFrame.Hour3:
                    return 180;
                case TimeFrame.Hour4:
                    return 240;
                case TimeFrame.Hour6:
                    return 360;
                case TimeFrame.Hour8:
                    return 480;
                case TimeFrame.Hour12:
                    return 720;

                case TimeFrame.Daily:
                    return 1440;
                case TimeFrame.Day2:
                    return 2880;
                case TimeFrame.Day3:
                    return 4320;

                case TimeFrame.Weekly:
                    return 10080;

                case TimeFrame.Monthly:
                    // The snapping method does not read this Monthly length, because it handles
                    // Monthly by calendar month.
                    return 44640;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Adds a fixed 7 hours with no time zone lookup, so a 17:00 time lands on midnight of the
        /// next day; Friday 17:00 becomes Saturday 00:00.
        /// </summary>
        private static DateTime ToNewYorkMidnight(DateTime date)
        {
            return date.AddHours(7);
        }

        /// <summary>
        /// Keeps only the year and month, giving day 1 at 00:00. The new value's Kind is
        /// Unspecified whatever the input's Kind.
        /// </summary>
        private static DateTime GetStartOfTheMonthInLocal(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        /// <summary>
        /// Reverse of ToNewYorkMidnight: subtracts a fixed 7 hours, so a midnight anchor becomes
        /// 17:00 of the previous day.
        /// </summary>
        private static DateTime ToNewYorkOpenTime(DateTime dateWithRestart)
        {
            return dateWithRestart.AddHours(-7);
        }

        /// <summary>
        /// Returns the open time of the bar that contains date, with a different anchor for each
        /// frame group. A frame outside the 26 throws from GetTimeFrameType before any arithmetic
        /// runs.
        /// </summary>
        public static DateTime CutToOpenByNewYorkRegardlessIsInvalidTime(this TimeFrame timeFrame, DateTime date)
        {
            var timeFrameType = GetTimeFrameType(timeFrame);

            if (timeFrameType == TimeFrameType.MinutesTimeFrame)
            {
                // The anchor is 17:00 on the day before whatever ThisWeekMonday returns, and
                // minute bars are counted from it.
                var startOfWeek = date.ThisWeekMonday().AddDays(-1);
                var dateWithRestart = startOfWeek.AddHours(_5PM);
                // The whole minutes since the anchor are floored to a multiple of the frame
                // length. For example, a date 16 h 7 min past the anchor is 967 minutes; with
                // Minute5, 967 % 5 = 2, so the bar opens at the anchor plus 965 minutes.
                var diffInMinutes = (int)Math.Truncate((date - dateWithRestart).TotalMinutes);
                var timeFrameLengthInMinutes = timeFrame.GetLengthInMinutes();
                return dateWithRestart.AddMinutes(diffInMinutes - (diffInMinutes % timeFrameLengthInMinutes));
            }

            // Daily joins the hour frames here, so the day branch below only sees Day2 and Day3.
            if (timeFrameType == TimeFrameType.HoursTimeFrame || timeFrame == TimeFrame.Daily)
            {
                // Hours since the last 17:00 boundary, modulo the frame length in hours; the +24
                // keeps the left side positive for hours before 17. Hour4 at 10:35 gives (10 + 7)
                // % 4 = 1, so the bar opens at 09:00. Daily at 10:35 gives 17, which is 17:00 of
                // the previous day. Hour gives 0 and only drops the minutes.
                var hoursToAdd = (date.Hour + 24 - _5PM) % (timeFrame.GetLengthInMinutes() / 60);
                // Drops minutes, seconds and fractions and sets Kind to Unspecified, so a Utc
                // input comes back Unspecified.
                var dateWithRestart = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, DateTimeKind.Unspecified);
                return dateWithRestart.AddHours(-hoursToAdd);
            }

            if (timeFrameType == TimeFrameType.DaysTimeFrame)
            {
                // Minutes to hours to days gives 2 for Day2 and 3 for Day3.
                var dayAmountInTimeFrame = (timeFrame.GetLengthInMinutes() / 60) / 24;
                // The anchor is January 1 of the date's century year, so 2023 gives 2000-01-01,
                // which is then moved back to 1999-12-31 17:00. For years below 100 the century
                // year is 0, and the DateTime constructor rejects it with
                // ArgumentOutOfRangeException.
                var dateToFindDateWithRestart = new DateTime(checked(date.Year / 100 * 100), 1, 1);
                var dateWithRestart = ToNewYorkOpenTime(dateToFindDateWithRestart);
                // Whole periods since the anchor are floored. A Day3 date of 2000-01-05 12:00 is
                // about 4.79 days past the anchor, and 4.79 / 3 floors to 1, so the bar opens 3
                // days after the anchor, at 2000-01-03 17:00.
                var daysAmountBetweenNewDateWithRestartAndDate = Math.Floor((date - dateWithRestart).TotalDays / dayAmountInTimeFrame);
                return dateWithRestart.AddDays(daysAmountBetweenNewDateWithRestartAndDate * dayAmountInTimeFrame);
            }

            // The week start is found on the date moved 7 hours forward, where 17:00 falls on
            // midnight, and that start is then moved back by the same 7 hours.
            if (timeFrame == TimeFrame.Weekly)
                return ToNewYorkOpenTime(ToNewYorkMidnight(date).GetStartOfTheWeekInLocal(DayOfWeek.Monday));

            // Months use the same shift. 2024-03-31 18:00 becomes 2024-04-01 01:00, whose month
            // starts at 2024-04-01 00:00, so the bar opens at 2024-03-31 17:00.
            if (timeFrame == TimeFrame.Monthly)
                return ToNewYorkOpenTime(DateTime.SpecifyKind(GetStartOfTheMonthInLocal(ToNewYorkMidnight(date)), DateTimeKind.Unspecified));

            return ToNewYorkOpenTime(new DateTime(date.Year, date.Month, 1, 0, 0, 0, DateTimeKind.Unspecified));
        }
    }
}
