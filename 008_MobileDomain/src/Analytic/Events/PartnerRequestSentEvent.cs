/*
 * Data-less analytics event record; every instance equals every other one.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record PartnerRequestSentEvent : IAnalyticEvent;
