using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Analytic event triggered when a user taps on go to strategy button in the copy trading strategy.
/// </summary>
public sealed record GoToStrategyTapAnalyticEvent : IAnalyticEvent
{
    /// <summary>
    /// Arguments are stored unchanged. ItemId is nullable, so a tap without an item id still
    /// records.
    /// </summary>
    public GoToStrategyTapAnalyticEvent(long? itemId, string analyticItemType)
    {
        ItemId = itemId;
        AnalyticItemType = analyticItemType;
    }

    public long? ItemId { get; }
    public string AnalyticItemType { get; }
}
