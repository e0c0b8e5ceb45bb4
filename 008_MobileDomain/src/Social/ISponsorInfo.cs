/*
 * Sponsor data: a referral link, a partner nickname, settings and an availability flag.
 */
namespace Mobile.Domain.Social
{
    public interface ISponsorInfo
    {
        string BrokerReferralLink { get; }
        string PartnerNickname { get; }
        ISponsorSettings SponsorSettings { get; }
        bool IsAvailable { get; }
    }
}
