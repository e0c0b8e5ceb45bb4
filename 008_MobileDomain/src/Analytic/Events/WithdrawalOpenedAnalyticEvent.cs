/*
 * Analytic event record with no data, so only its type distinguishes it from other events.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record WithdrawalOpenedAnalyticEvent : IAnalyticEvent;
