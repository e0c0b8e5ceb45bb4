/*
 * Field-less analytics event typed as IAnalyticLoggedInEvent rather than IAnalyticEvent.
 */
namespace Mobile.Domain.Analytic.Events;

public sealed record EmailConfirmationLinkRequestedAnalyticEvent : IAnalyticLoggedInEvent;
