using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar.TimeFilter;

namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// Converts <see cref="DateTimeFilter"/> to <see cref="DateTimeInterval"/>
/// </summary>
public interface IDateTimeFilterToIntervalService : IReadyStatusProviderExtended
{
    /// <summary>
    /// Gets dateTimeFilter as dateTimeInterval
    /// </summary>
    /// <param name="dateTimeFilter"></param>
    /// <returns></returns>
    DateTimeInterval GetInterval(DateTimeFilter dateTimeFilter);
}
