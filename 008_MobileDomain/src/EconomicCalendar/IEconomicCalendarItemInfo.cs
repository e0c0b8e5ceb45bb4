namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// An item of the economic calendar time line: an event or the header of a group of events.
/// </summary>
public interface IEconomicCalendarItemInfo
{
}
