/*
 * Positional record carrying one Nickname; instances with the same nickname compare equal.
 */
namespace Mobile.Domain.Analytic.Events.Invite;

public sealed record Qr1IsOpenedEvent(string Nickname) : IAnalyticEvent;
