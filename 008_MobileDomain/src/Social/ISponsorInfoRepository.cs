/*
 * Ready-status-aware holder of sponsor info with referral-link switches for live, demo, deposit
 * and withdrawal flows, and a change event. Attribution takes a nickname and an invite link. The
 * asynchronous wait for loading returns a bool and is cancellable.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Social
{
    public interface ISponsorInfoRepository : IReadyStatusProviderExtended
    {
        ISponsorInfo SponsorInfo { get; }

        bool UseReferralLinkForLiveAccountCreate { get; }
        bool UseReferralLinkForDemoAccountCreate { get; }
        bool UseReferralLinkForDeposit { get; }
        bool UseReferralLinkForWithdrawal { get; }

        event Action SponsorInfoChanged;

        void AttributeWithLink(string nickname, string inviteLink);
        Task<bool> TryWaitForSponsorInfoLoading(IPublicCancellationToken cancellationToken);
    }
}
