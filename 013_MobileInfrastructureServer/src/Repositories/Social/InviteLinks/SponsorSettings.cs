using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

/// <summary>
/// The partner's redirect settings as the server sent them; settings that were sent are available.
/// </summary>
public record SponsorSettings
(
	bool LiveAccountCreationRedirect,
	bool DemoAccountCreationRedirect,
	bool DepositRedirect,
	bool WithdrawalRedirect,
	bool ShowMyPartnerProfileSection
) : ISponsorSettings
{
	public bool IsAvailable => true;
}
