/*
 * Immutable record with value equality for a modify-position tap; ItemId may be null.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

public sealed record ModifyPositionTapAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
