using System;

namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// Economic calendar event info
/// </summary>
public interface IEconomicEventInfo : IEconomicCalendarItemInfo
{
    /// <summary>
    /// Event id
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Currency
    /// </summary>
    string Currency { get; }

    /// <summary>
    /// CountryCode
    /// </summary>
    string CountryCode { get; }
            
    /// <summary>
    /// 1,2 or 3
    /// </summary>
    int Volatility { get; }

    /// <summary>
    /// Event's Utc date time
    /// </summary>
    DateTime UtcDateTime { get; }

    /// <summary>
    /// Event name
    /// </summary>
    string Name { get; }

    /// <summary>
    /// ActualResult value
    /// </summary>
    decimal? ActualResult { get; }

    /// <summary>
    /// Consensus result value
    /// </summary>
    decimal? ConsensusResult { get; }

    /// <summary>
    /// PreviousResult value
    /// </summary>
    decimal? PreviousResult { get; }

    /// <summary>
    /// Unit's measurement (e.g. %)
    /// </summary>
    string Unit { get; }

    /// <summary>
    /// Event html description
    /// </summary>
    string HtmlDescription { get; }
    
    /// <summary>
    /// Event description
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Event type
    /// </summary>
    EconomicEventType Type { get; }

    /// <summary>
    /// if true, the event has no time component (displayed as n/a)
    /// </summary>
    bool IsAllDay { get; }
}
