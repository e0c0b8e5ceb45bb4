/*
 * Field-less analytics record for a tap; any two instances compare equal.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record GoToInvestmentTapEvent : IAnalyticEvent;
