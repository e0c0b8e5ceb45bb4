using Mobile.Domain.Analytic.Events;

namespace Mobile.ViewModels.Apps.Blotter.Analytic.Events;

/// <summary>
/// Tracked once each time the blotter (news) app is created.
/// </summary>
public sealed record BlotterOpenedAnalyticEvent : IAnalyticEvent;
