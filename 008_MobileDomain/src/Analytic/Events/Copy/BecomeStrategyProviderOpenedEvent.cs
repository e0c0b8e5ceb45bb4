/*
 * Record with no members, so any two instances compare equal.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record BecomeStrategyProviderOpenedEvent : IAnalyticEvent;
