/*
 * Immutable record carrying a manage-sessions tap's optional item id and item type string.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

public sealed record ManageSessionsTapAnalyticEvent
    (long? ItemId,
        string AnalyticItemType)
    : IAnalyticEvent;
