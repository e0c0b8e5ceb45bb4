/*
 * One received batch of economic events, remembering when it arrived and which time range it
 * covers.
 */
using Mobile.Domain.EconomicCalendar;
using System;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

public class NewsCacheItem
{
    public const int CacheLifetimeInMinutes = 5;

    public NewsCacheItem(DateTime dateOfReceiving, DateTime from, DateTime to, IEconomicEventInfo[] news)
    {
        DateOfReceiving = dateOfReceiving;
        From = from;
        To = to;
        News = news;
    }

    public DateTime DateOfReceiving { get; }
    public DateTime From { get; }
    public DateTime To { get; }
    public IEconomicEventInfo[] News { get; }

    /// <summary>
    /// Expires at exactly five minutes: received at 10:00, it is still valid at 10:04:59 and
    /// expired at 10:05.
    /// </summary>
    public bool IsExpired(DateTime currentDateTime)
    {
        return (currentDateTime - DateOfReceiving).TotalMinutes >= CacheLifetimeInMinutes;
    }

    /// <summary>
    /// Inclusive on both ends, so a request equal to the stored range counts as contained.
    /// </summary>
    public bool ContainsInterval(DateTime from, DateTime to)
    {
        return From <= from && To >= to;
    }
}
