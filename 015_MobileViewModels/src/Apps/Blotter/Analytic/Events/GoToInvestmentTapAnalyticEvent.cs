using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Analytic event triggered when a user taps on go to investment button in the copy trading strategy.
/// </summary>
public sealed record GoToInvestmentTapAnalyticEvent : IAnalyticEvent
{
    /// <summary>
    /// Both values are stored as passed. Neither argument is checked, so ItemId may be null.
    /// </summary>
    public GoToInvestmentTapAnalyticEvent(long? itemId, string analyticItemType)
    {
        ItemId = itemId;
        AnalyticItemType = analyticItemType;
    }

    public long? ItemId { get; }
    public string AnalyticItemType { get; }
}
