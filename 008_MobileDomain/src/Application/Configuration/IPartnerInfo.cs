/*
 * Partner referral URL base and an optional array of redirect destinations.
 */
namespace Mobile.Domain.Application.Configuration;

public interface IPartnerInfo
{
  string ReferralUrlBase { get; }

  RedirectDestination[]? RedirectDestinations { get; }
}
