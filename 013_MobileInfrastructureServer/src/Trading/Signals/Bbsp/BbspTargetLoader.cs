/*
 * Fetches Bbsp targets for a set of symbols from the CId server and turns the reply into domain
 * objects. LoadAsync first runs the ready check on the ReadyStatusWrapper base, which is built
 * over the communicator. It then builds one request carrying the current broker's simplified name
 * and the distinct symbol aliases, and awaits it as a promise. On success, each returned Bbsp
 * entry goes through the translator. A failed request is logged at info level and returned as a
 * Failure result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Signals.Bbsp;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp
{
    [Export(typeof(IBbspTargetLoader))]
    public class BbspTargetLoader : ReadyStatusWrapper, IBbspTargetLoader
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BbspTargetLoader));
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IBbspTargetsTranslator _tradingCentralTargetsTranslator;

        public BbspTargetLoader(ICIdCommunicator cIdCommunicator,
            IBbspTargetsTranslator tradingCentralTargetsTranslator, IBrokerConfigurationRepository brokerConfigurationRepository)
            : base(cIdCommunicator)
        {
            // The constructor asserts that it runs on the main thread, so the container must build
            // this loader there.
            ThreadAssert.IsMain();

            _cIdCommunicator = cIdCommunicator;
            _tradingCentralTargetsTranslator = tradingCentralTargetsTranslator;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        public async Task<BbspTargetDownloadResult> LoadAsync(IEnumerable<string> symbolAliases,
            IPublicCancellationToken cancellationToken)
        {
            this.ThrowInvalidOperationExceptionIfNotReady(nameof(BbspTargetLoader));

            var request = new ProtoCIDGetBbspReq
            {
                BrokerName = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName
            };
            // Duplicates are dropped so each symbol is requested once: aliases "A", "B", "A" send
            // "A", "B".
            request.Symbol.AddRange(symbolAliases.Distinct());

            var result = await _cIdCommunicator.SendRequestAsPromise(request, cancellationToken);

            if (result.Succeed)
            {
                // The response is cast to ProtoCIDGetBbspRes and every entry is translated eagerly
                // by ToArray. If the translator throws on one entry, for example on an unknown
                // rating, enum value or bad Base64 image, the exception escapes LoadAsync instead
                // of producing a Failure.
                return new BbspTargetDownloadResult.Success(((ProtoCIDGetBbspRes)result.Response)
                    .Bbsp.Select(_tradingCentralTargetsTranslator.ToDomain).ToArray());
            }

            _logger.Info($"Could not load target. Error: {result.Error}");

            return new BbspTargetDownloadResult.Failure();
        }
    }
}
