/*
 * Minute offsets around server time that bound the main-news lookup: one day (1440 minutes) ahead,
 * fifteen minutes back.
 */
namespace Mobile.Infrastructure.News
{
    public class MobileEconomicCalendarConstants
    {
        public const int IntervalInMinutesForNewsInFuture = 24 * 60;
        public const int IntervalInMinutesForNewsInPast = 15;
    }
}
