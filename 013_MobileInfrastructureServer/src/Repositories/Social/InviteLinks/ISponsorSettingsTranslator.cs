/*
 * Translates a ProtoSLPartnerSettings message into domain sponsor settings.
 */
using Core.Protobuf.Social;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

public interface ISponsorSettingsTranslator
{
	ISponsorSettings Translate(ProtoSLPartnerSettings protoSLSponsorSettings);
}
