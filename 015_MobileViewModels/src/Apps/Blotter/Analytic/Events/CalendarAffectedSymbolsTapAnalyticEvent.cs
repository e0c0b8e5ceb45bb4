using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Analytic event triggered when a user taps on an affected symbol in the trading calendar.
/// </summary>
public sealed record CalendarAffectedSymbolsTapAnalyticEvent : IAnalyticEvent
{
    /// <summary>
    /// Same shape as the broker news event; a null itemId is accepted and stored without checks.
    /// </summary>
    public CalendarAffectedSymbolsTapAnalyticEvent(long? itemId, string analyticItemType)
    {
        ItemId = itemId;
        AnalyticItemType = analyticItemType;
    }

    public long? ItemId { get; }
    public string AnalyticItemType { get; }
}
