/*
 * Property-less analytics event record, distinguished from other events only by type.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record DepositScreenOpenedAnalyticEvent : IAnalyticEvent;
