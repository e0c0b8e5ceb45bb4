using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Tracked when a blotter item has been shown on screen. Two events with the same ItemId and
/// AnalyticItemType are equal by value.
/// </summary>
public sealed record BlotterEventShownAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
