/*
 * Marker record implementing IAnalyticAnonymousEvent; no fields, so all instances are equal.
 */
namespace Mobile.Domain.Analytic.Events.Account;

public sealed record WasAuthorizedAnalyticEvent: IAnalyticAnonymousEvent;
