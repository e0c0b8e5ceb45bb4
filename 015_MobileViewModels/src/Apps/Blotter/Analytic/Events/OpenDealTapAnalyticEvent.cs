/*
 * Immutable record for an open-deal tap, holding optional ItemId and AnalyticItemType.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

public sealed record OpenDealTapAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
