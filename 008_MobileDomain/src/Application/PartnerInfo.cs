/*
 * Immutable holder of a partner's referral URL base and the redirect destinations given at
 * construction.
 */
using Mobile.Domain.Application.Configuration;

namespace Mobile.Domain.Application
{
	public class PartnerInfo : IPartnerInfo
	{
		public PartnerInfo(string referralUrlBase, params RedirectDestination[] redirectDestinations)
		{
			// The params array is kept as given; calling with no destinations yields an empty
			// array.
			RedirectDestinations = redirectDestinations;
			ReferralUrlBase = referralUrlBase;
		}

		public string ReferralUrlBase { get; }
		public RedirectDestination[] RedirectDestinations { get; }
	}
}
