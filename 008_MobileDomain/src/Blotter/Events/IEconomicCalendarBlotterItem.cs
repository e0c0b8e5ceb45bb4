/*
 * Blotter entry wrapping one economic calendar event's info.
 */
using Mobile.Domain.EconomicCalendar;

namespace Mobile.Domain.Blotter.Events
{
    public interface IEconomicCalendarBlotterItem : IBlotterItem
    {
        IEconomicEventInfo EventInfo { get; }
    }
}
