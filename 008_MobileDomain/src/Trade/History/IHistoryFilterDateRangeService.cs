/*
 * Turns one filter's settings into a user-time range and checks UTC times against those settings.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trade.History;

public interface IHistoryFilterDateRangeService : IReadyStatusProvider
{
    (DateTime fromInUserTime, DateTime toInUserTime) CalculateRangeInUserTime(
        IHistoryFilterSymbolSettings settings);

    bool IsWithinRange(
        IHistoryFilterSymbolSettings settings,
        DateTime dateTimeInUtc);

    /// <summary>
    /// Subscribers recompute their ranges when this event fires.
    /// </summary>
    event Action RecalculationRequired;
}
