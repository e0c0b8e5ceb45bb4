/*
 * Marker analytics event record carrying no data beyond its type.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record CreateWatchlistOpenedAnalyticEvent : IAnalyticEvent;
