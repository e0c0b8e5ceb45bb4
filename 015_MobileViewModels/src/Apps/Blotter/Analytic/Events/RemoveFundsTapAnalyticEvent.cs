/*
 * Immutable record with value equality for a remove-funds tap; ItemId may be null.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

public sealed record RemoveFundsTapAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
