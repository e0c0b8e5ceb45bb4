/*
 * Fetches available funds for a trader login and plant. It builds a protobuf request, waits until
 * the communicator is ready, sends the request and translates the response into the domain model.
 * An unsuccessful response is logged and turned into null instead of an exception.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Services.Copy;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Services;

[Export(typeof(IAvailableFundsService), InstanceKind.Single)]
public class AvailableFundsService : IAvailableFundsService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AvailableFundsService));

    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly ICopyAvailableFundsTranslator _copyAvailableFundsTranslator;

    public AvailableFundsService(ICIdCommunicator cIdCommunicator, ICopyAvailableFundsTranslator copyAvailableFundsTranslator)
    {
        _cIdCommunicator = cIdCommunicator;
        _copyAvailableFundsTranslator = copyAvailableFundsTranslator;
    }

    public async Task<AvailableFundsInfo?> GetAvailableFundsAsync(long traderLogin, string plantId, bool returnUnrealizedFeesForSubAccount, IPublicCancellationToken cancellationToken)
    {
        var request = new ProtoJMAvailableFundsReq
        {
            TraderLogin = traderLogin,
            PlantId = plantId,
            ReturnUnrealizedFeesForSubaccount = returnUnrealizedFeesForSubAccount
        };

        // Sending waits for readiness, and the same cancellation token covers both the wait and
        // the request.
        await _cIdCommunicator.ReadyAsync(cancellationToken);

        var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMAvailableFundsRes>(request, cancellationToken);

        // Callers must handle null, which is returned whenever the server reports a failure.
        if (!response.Succeed)
        {
            _logger.Info($"{response.Error}");
            return null;
        }

        return _copyAvailableFundsTranslator.ToDomain(response.Response);
    }
}
