using System;

namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// Economic event group
/// </summary>
public interface IEconomicEventGroupInfo : IEconomicCalendarItemInfo
{
    /// <summary>
    /// Date of the event group in user's time
    /// </summary>
    DateTime DateUserTime { get; }
}
