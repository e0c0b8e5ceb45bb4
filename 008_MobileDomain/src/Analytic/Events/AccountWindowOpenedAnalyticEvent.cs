/*
 * Analytics event recording that the account window was opened; it carries no data.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record AccountWindowOpenedAnalyticEvent : IAnalyticEvent
{
}
