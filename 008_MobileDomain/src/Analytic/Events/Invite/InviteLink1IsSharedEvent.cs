/*
 * Positional record whose single Nickname value decides equality between instances.
 */
namespace Mobile.Domain.Analytic.Events.Invite;

public sealed record InviteLink1IsSharedEvent(string Nickname) : IAnalyticEvent;
