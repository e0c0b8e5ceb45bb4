/*
 * Turns a set of news events into timeline items that mix events with group entries.
 */
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.EconomicCalendar;

public interface ITimeLineNewsProvider : IReadyStatusProviderExtended
{
    IEconomicCalendarItemInfo[] GetNewsWithGroups(IEnumerable<IEconomicEventInfo> news);
}
