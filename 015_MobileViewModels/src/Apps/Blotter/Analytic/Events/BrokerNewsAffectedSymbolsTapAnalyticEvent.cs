using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Analytic event triggered when a user taps on an affected symbol in a broker news item.
/// </summary>
public sealed record BrokerNewsAffectedSymbolsTapAnalyticEvent : IAnalyticEvent
{
    /// <summary>
    /// A null itemId is accepted and stored as given, and so is the type label.
    /// </summary>
    public BrokerNewsAffectedSymbolsTapAnalyticEvent(long? itemId, string analyticItemType)
    {
        ItemId = itemId;
        AnalyticItemType = analyticItemType;
    }

    public long? ItemId { get; }
    public string AnalyticItemType { get; }
}
