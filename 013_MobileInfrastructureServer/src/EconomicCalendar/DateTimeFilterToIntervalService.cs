/*
 * Turns a calendar filter choice into a UTC time window for the current user. The public
 * GetInterval first requires the ReadyStatusWrapper base, built over the user time service, to
 * report ready. It then reads the user's current time and lets the private overload choose both
 * bounds in user-local time. Each bound is then converted to UTC separately through the same
 * service. The class is exported to the container under IDateTimeFilterToIntervalService.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

[Export(typeof(IDateTimeFilterToIntervalService))]
public class DateTimeFilterToIntervalService : ReadyStatusWrapper, IDateTimeFilterToIntervalService
{
    private readonly IUserTimeService _userTimeService;

    public DateTimeFilterToIntervalService(IUserTimeService userTimeService)
        : base(userTimeService)
    {
        _userTimeService = userTimeService;
    }

    /// <summary>
    /// Throws InvalidOperationException when not ready instead of computing from a time service
    /// that is not ready. The start and end of the returned interval are both UTC.
    /// </summary>
    public DateTimeInterval GetInterval(DateTimeFilter dateTimeFilter)
    {
        if (!IsReady)
        {
            throw new InvalidOperationException("DateTimeFilterToIntervalService is not Ready");
        }

        var currentDate = _userTimeService.UserNow.NotNull();

        var (from, to) = GetInterval(dateTimeFilter, currentDate);

        return new DateTimeInterval(_userTimeService.UserTimeToUtc(from), _userTimeService.UserTimeToUtc(to));
    }

    /// <summary>
    /// Works only in user-local time; the caller converts to UTC after both bounds are chosen.
    /// </summary>
    private (DateTime from, DateTime to) GetInterval(DateTimeFilter dateTimeFilter, DateTime currentDate)
    {
        DateTime from, to;

        switch (dateTimeFilter)
        {
            case DateTimeFilter.PreviousWeek:
                from = currentDate.LastWeekMonday();
                to = currentDate.LastWeekMonday().EndOfTheWeek();
                break;
            case DateTimeFilter.Yesterday:
                from = currentDate.Yesterday();
                to = currentDate.Yesterday().EndOfTheDay();
                break;
            case DateTimeFilter.Today:
                // Date drops the time of day, so Today starts at local midnight rather than at the
                // current moment; TodayAndTomorrow uses the same start.
                from = currentDate.Date;
                to = currentDate.EndOfTheDay();
                break;
            case DateTimeFilter.Tomorrow:
                from = currentDate.Tomorrow();
                to = currentDate.Tomorrow().EndOfTheDay();
                break;
            case DateTimeFilter.TodayAndTomorrow:
                from = currentDate.Date;
                to = currentDate.Tomorrow().EndOfTheDay();
                break;
            case DateTimeFilter.CurrentWeek:
                from = currentDate.ThisWeekMonday();
                to = currentDate.ThisWeekMonday().EndOfTheWeek();
                break;
            case DateTimeFilter.NextWeek:
                from = currentDate.NextWeekMonday();
                to = currentDate.NextWeekMonday().EndOfTheWeek();
                break;
            case DateTimeFilter.PreviousWeekAndCurrentWeekAndNextWeek:
                from = currentDate.LastWeekMonday();
                to = currentDate.NextWeekSunday().EndOfTheWeek();
                break;
            // Any filter value without an arm, including a newly added enum member, throws
            // ArgumentException with no message.
            default:
                throw new ArgumentException();
        }

        return (from, to);
    }
}
