/*
 * Date ranges for filtering the economic calendar; CurrentWeek and PreviousWeek are aliases of
 * ThisWeek and LastWeek.
 */
namespace Mobile.Domain.EconomicCalendar.TimeFilter;

public enum DateTimeFilter
{
    All = 0,
    LastWeek = 1,
    Yesterday = 2,
    Today = 3,
    Tomorrow = 4,
    TodayAndTomorrow = 5,
    ThisWeek = 6,
    NextWeek = 7,
    CurrentWeek = ThisWeek,
    PreviousWeek = LastWeek,
    PreviousWeekAndCurrentWeekAndNextWeek = 8,
}
