/*
 * Analytics event record with no data, so any two instances compare equal.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record BurgerMenuIconEvent : IAnalyticEvent;
