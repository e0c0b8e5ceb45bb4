/*
 * Field-less marker record; having no state, any two instances compare equal.
 */
namespace Mobile.Domain.Analytic.Events.Account;

public sealed record SignOutClickedAnalyticEvent: IAnalyticLoggedInEvent;
