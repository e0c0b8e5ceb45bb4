/*
 * Asks the social service for the sponsor behind an invite link and turns the reply into a Result
 * of ISponsorInfo. The request carries the current broker's plant id, the sponsor nickname, the
 * link and the build's broker name. It is sent through the shared communicator with the build's
 * invite timeout. Success yields an Ok holding a SponsorInfo, a CANT_ROUTE_REQUEST error yields
 * SocialNotAvailable, any other error yields a plain Error, and a cancellation the caller did not
 * request becomes SocialTimedOutResult.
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

/// <summary>
/// Readiness is handled by ReadyStatusWrapper, which is given the same communicator that sends the
/// request.
/// </summary>
[Export(typeof(IAttributeRequester))]
public class AttributeRequester : ReadyStatusWrapper, IAttributeRequester
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ISponsorSettingsTranslator _sponsorSettingsTranslator;

    public AttributeRequester(ICIdCommunicator cIdCommunicator,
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

    public async Task<Result<ISponsorInfo>> RequestAttributeAsync(string sponsorNickName, string inviteLink, IPublicCancellationToken publicCancellationToken)
    {
        try
        {
            var request = new ProtoSLAttributeReq
            {
                PlantId = _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId,
                PartnerNickname = sponsorNickName,
                InviteLink = inviteLink,
                BrokerName = _buildConfiguration.OriginalImmutableSimplifiedName
            };

            var result = await _cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoSLAttributeRes>(request, _buildConfiguration.InviteRequestsTimeout.Seconds(), publicCancellationToken);
            if (result.Succeed)
            {
                return new Ok<ISponsorInfo>(new SponsorInfo(result.Response.BrokerReferralLink,
                                                            result.Response.PartnerNickname,
                                                            _sponsorSettingsTranslator.Translate(result.Response.Settings)));
            }

            // Only this error code is singled out; every other failure code falls through to the
            // generic Error below.
            if (result.Error.ErrorCode == "CANT_ROUTE_REQUEST")
            {
                return new SocialNotAvailable<ISponsorInfo>();
            }

            return new Error<ISponsorInfo>();
        }
        catch (OperationCanceledException)
        {
            // A cancellation requested through the caller's token is rethrown so the caller sees
            // it; any other OperationCanceledException is reported as a timeout.
            if (publicCancellationToken.IsCanceled)
            {
                throw;
            }

            return new SocialTimedOutResult<ISponsorInfo>();
        }
    }
}
