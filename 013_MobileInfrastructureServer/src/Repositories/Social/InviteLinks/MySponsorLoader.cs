/*
 * Loads the current user's own sponsor from the social service and maps the reply to a Result of
 * ISponsorInfo. The request carries only the current broker's plant id and waits for the build's
 * invite timeout. The outcome is classified the same way as the invite-link attribute request: Ok
 * with SponsorInfo, SocialNotAvailable for CANT_ROUTE_REQUEST, Error otherwise, and
 * SocialTimedOutResult for a cancellation the caller did not request.
 */
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Parameters;
using Mobile.Domain.Social;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

[Export(typeof(IMySponsorLoader))]
public class MySponsorLoader : ReadyStatusWrapper, IMySponsorLoader
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ISponsorSettingsTranslator _sponsorSettingsTranslator;

    public MySponsorLoader(ICIdCommunicator cIdCommunicator,
                           ISponsorSettingsTranslator sponsorSettingsTranslator,
                           IBrokerConfigurationRepository brokerConfigurationRepository,
                           IBuildConfiguration buildConfiguration)
        : base(cIdCommunicator)
    {
        _cIdCommunicator = cIdCommunicator;
        _sponsorSettingsTranslator = sponsorSettingsTranslator;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
    }

    /// <summary>
    /// One request is sent per call, with no retry.
    /// </summary>
    public async Task<Result<ISponsorInfo>> LoadAsync(IPublicCancellationToken publicCancellationToken)
    {
        try
        {
            var request = new ProtoSLGetMyPartnerReq
            {
                PlantId = _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId
            };

            var result = await _cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoSLGetMyPartnerRes>(request, _buildConfiguration.InviteRequestsTimeout.Seconds(), publicCancellationToken);
            if (result.Succeed)
            {
                // The response's Nickname field fills SponsorInfo.PartnerNickname, and the
                // settings are converted by the translator before being stored.
                return new Ok<ISponsorInfo>(new SponsorInfo(result.Response.BrokerReferralLink,
                                                            result.Response.Nickname,
                                                            _sponsorSettingsTranslator.Translate(result.Response.Settings)));
            }

            // Routing failures get their own result type, which lets callers tell an unreachable
            // social service apart from other errors.
            if (result.Error.ErrorCode == "CANT_ROUTE_REQUEST")
            {
                return new SocialNotAvailable<ISponsorInfo>();
            }

            return new Error<ISponsorInfo>();
        }
        catch (OperationCanceledException)
        {
            // Caller cancellation propagates as an exception; only cancellation from elsewhere is
            // converted into a timed-out result.
            if (publicCancellationToken.IsCanceled)
            {
                throw;
            }

            return new SocialTimedOutResult<ISponsorInfo>();
        }
    }
}
