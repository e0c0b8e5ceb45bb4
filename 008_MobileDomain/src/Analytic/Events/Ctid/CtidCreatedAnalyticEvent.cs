/*
 * Analytic event holding a user id and a channel, both stored unchanged; two instances are equal
 * when both strings match.
 */
namespace Mobile.Domain.Analytic.Events.Ctid;

public sealed record CtidCreatedAnalyticEvent : IAnalyticSingleEvent
{
    public CtidCreatedAnalyticEvent(string userId, string channel)
    {
        UserId = userId;
        Channel = channel;
    }

    public string UserId { get; }

    public string Channel { get; }
}
