/*
 * Immutable record for a repeat-order tap, holding optional ItemId and AnalyticItemType.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

public sealed record RepeatOrderTapAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
