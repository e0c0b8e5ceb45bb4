/*
 * Stateless marker record, so every instance equals every other instance.
 */
namespace Mobile.Domain.Analytic.Events.Account;

public sealed record SwitchToLiveRibbonClickedAnalyticEvent: IAnalyticEvent;
