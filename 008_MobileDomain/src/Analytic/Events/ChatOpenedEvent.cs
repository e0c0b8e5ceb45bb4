/*
 * Analytics event record with no properties; all instances are equal by record equality.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record ChatOpenedEvent : IAnalyticEvent;
