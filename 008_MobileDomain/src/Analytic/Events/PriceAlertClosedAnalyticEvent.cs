/*
 * Positional record event whose Method string drives its value equality and generated
 * deconstruction.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record PriceAlertClosedAnalyticEvent(string Method) : IAnalyticEvent;
