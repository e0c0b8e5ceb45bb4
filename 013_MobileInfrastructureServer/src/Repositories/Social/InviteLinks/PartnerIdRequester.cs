/*
 * Resolves a sponsor nickname to a partner id by sending a partner-id-by-nickname request that
 * carries the current broker's immutable simplified name. When the shared communicator is ready,
 * the request goes through it. Otherwise a dedicated connection, created once in the constructor,
 * is connected just for this request and disconnected after the send. Replies map to Ok with the
 * partner id, SocialNotAvailable for CANT_ROUTE_REQUEST, Error for other failures, and
 * SocialTimedOutResult for cancellation the caller did not request. IsReady is false while a
 * request runs, and the finally block restores it on every exit path.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Server.Repositories.Social.InviteLinks;

[Export(typeof(IPartnerIdRequester))]
public class PartnerIdRequester : ReadyStatusProviderBase, IPartnerIdRequester
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PartnerIdRequester");

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ICIdConnection _cIdConnection;

    public PartnerIdRequester(ICIdCommunicator cIdCommunicator, Func<string, ICIdConnection> cIdConnectionFactory, IBrokerConfigurationRepository brokerConfigurationRepository, IBuildConfiguration buildConfiguration)
    {
        _cIdCommunicator = cIdCommunicator;
        // This connection is separate from the communicator and is owned by this class, which
        // disposes it in Dispose.
        _cIdConnection = cIdConnectionFactory.Invoke("(PartnerIdRequester)");
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
        IsReady = true;
    }

    public async Task<Result<string>> RequestPartnerIdAsync(string sponsorNickName, IPublicCancellationToken publicCancellationToken)
    {
        IsReady = false;
        try
        {
            var request = new ProtoCIDPartnerIdByNicknameReq
            {
                NickName = sponsorNickName,
                BrokerName = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName
            };

            RequestResult<ProtoCIDPartnerIdByNicknameRes> result;
            // The communicator's readiness is checked once, at send time, and decides which
            // channel carries this request.
            if (_cIdCommunicator.IsReady)
            {
                _logger.Info("Requesting partner id on main connection ready");
                result = await _cIdCommunicator
                               .SendRequestAsTaskWithTimeout<ProtoCIDPartnerIdByNicknameRes>(request,
                                    _buildConfiguration.InviteRequestsTimeout.Seconds(), publicCancellationToken)
                               .HandleException();
            }
            else
            {
                _logger.Info("Requesting partner id on main connection unready");
                result = await SendRequestWithMainConnectionUnready(request, publicCancellationToken);
            }

            IsReady = true;

            if (result.Succeed)
            {
                _logger.Info("PartnerId received successfully");
                return new Ok<string>(result.Response.PartnerId);
            }

            if (result.Error.ErrorCode == "CANT_ROUTE_REQUEST")
            {
                _logger.Info("PartnerId request failed with CANT_ROUTE_REQUEST");
                return new SocialNotAvailable<string>();
            }

            // The error code and description are logged here because the returned Error is built
            // without them.
            _logger.Info($"PartnerId request failed; Code: {result.Error.ErrorCode}; Description:{result.Error.Description}");
            return new Error<string>();
        }
        catch (OperationCanceledException)
        {
            _logger.Info("PartnerId request timed out or cancelled");

            IsReady = true;

            // Caller cancellation is rethrown; any other cancellation is reported as a timeout.
            if (publicCancellationToken.IsCanceled)
            {
                throw;
            }

            return new SocialTimedOutResult<string>();
        }
        finally
        {
            IsReady = true;
        }
    }

    /// <summary>
    /// Connects the dedicated connection, waits up to 4 seconds for it to become ready, then sends
    /// with the invite timeout. If it is not ready in time, the connection is dropped. A failed
    /// RequestResult with an empty response and the error "Can't establish connection" is then
    /// returned, which goes down RequestPartnerIdAsync's error branches.
    /// </summary>
    private async Task<RequestResult<ProtoCIDPartnerIdByNicknameRes>> SendRequestWithMainConnectionUnready(ProtoCIDPartnerIdByNicknameReq request, IPublicCancellationToken cancellationToken)
    {
        _cIdConnection.Connect();

        await _cIdConnection.ReadyAsyncWithTimeout(TimeSpan.FromSeconds(4), cancellationToken).HandleCancellation();
        if (!_cIdConnection.IsReady)
        {
            _cIdConnection.Disconnect();

            return new RequestResult<ProtoCIDPartnerIdByNicknameRes>(false,
                                                                     new ProtoCIDPartnerIdByNicknameRes(),
                                                                     new Mobile.Domain.Connection.Error("Can't establish connection"));
        }

        // Unlike the main path, this send takes the standard CancellationToken taken from the
        // public token.
        var result = await _cIdConnection.SendRequestAsTaskWithTimeout<ProtoCIDPartnerIdByNicknameRes>(request, _buildConfiguration.InviteRequestsTimeout.Seconds(), cancellationToken.SystemThreadingToken);
        // Disconnecting after the send keeps the dedicated connection open only for the span of
        // one request.
        _cIdConnection.Disconnect();

        return result;
    }

    public void Dispose()
    {
        _cIdConnection.Dispose();
    }
}
