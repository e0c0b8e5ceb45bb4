using Core.Container;
using Core.Protobuf.Social;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

/// <summary>
/// Copies the five partner flags; a response without settings gives null, which the sponsor info
/// treats as unavailable.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISponsorSettingsTranslator))]
public sealed class SponsorSettingsTranslator : ISponsorSettingsTranslator
{
	public ISponsorSettings Translate(ProtoSLPartnerSettings protoSLSponsorSettings)
	{
		if (protoSLSponsorSettings == null)
		{
			return null;
		}

		return new SponsorSettings(
			protoSLSponsorSettings.LiveAccountCreationRedirect,
			protoSLSponsorSettings.DemoAccountCreationRedirect,
			protoSLSponsorSettings.DepositRedirect,
			protoSLSponsorSettings.WithdrawalRedirect,
			protoSLSponsorSettings.ShowMyPartnerProfileSection);
	}
}
