/*
 * Immutable sponsor details; IsAvailable is fixed at construction from the settings and is false
 * when the settings are null.
 */
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

public record SponsorInfo
(
    string BrokerReferralLink,
    string PartnerNickname,
    ISponsorSettings SponsorSettings
) : ISponsorInfo
{
    public bool IsAvailable { get; } = SponsorSettings?.IsAvailable ?? false;
}
