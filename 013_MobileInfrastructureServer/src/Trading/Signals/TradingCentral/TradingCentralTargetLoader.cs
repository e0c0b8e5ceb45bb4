/*
 * Fetches Trading Central analysis for a set of symbols and one term from the CId server.
 * LoadAsync follows the same path as the Bbsp loader: it runs the ReadyStatusWrapper ready check
 * and sends one request. That request holds the term, the current culture name and the broker's
 * simplified name, plus the distinct symbol aliases. Each returned entry is mapped through the
 * translator. Failures are logged and returned as a Failure result, and this loader takes a
 * standard CancellationToken rather than IPublicCancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Infrastructure.Server.Trading.Signals.TradingCentral
{
    [Export(typeof(ITradingCentralTargetLoader))]
    public class TradingCentralTargetLoader : ReadyStatusWrapper, ITradingCentralTargetLoader
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TradingCentralTargetLoader));
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ITradingCentralTargetsTranslator _tradingCentralTargetsTranslator;

        public TradingCentralTargetLoader(ICIdCommunicator cIdCommunicator,
            ITradingCentralTargetsTranslator tradingCentralTargetsTranslator,
            ICurrentCultureService currentCultureService,
            IBrokerConfigurationRepository brokerConfigurationRepository)
            : base(cIdCommunicator)
        {
            // The constructor asserts that it runs on the main thread, so the container must
            // create this loader there.
            ThreadAssert.IsMain();

            _cIdCommunicator = cIdCommunicator;
            _tradingCentralTargetsTranslator = tradingCentralTargetsTranslator;
            _currentCultureService = currentCultureService;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        public async Task<TradingCentralTargetDownloadResult> LoadAsync(IEnumerable<string> symbolAliases,
            TargetTerm targetTerm,
            CancellationToken cancellationToken)
        {
            this.ThrowInvalidOperationExceptionIfNotReady(nameof(TradingCentralTargetLoader));

            // The term is a two-way choice: ShortTerm sends ShortTerm, and any other TargetTerm
            // value, not only LongTerm, sends LongTerm.
            var request = new ProtoCIDGetTradingCentralReq
            {
                Term = targetTerm == TargetTerm.ShortTerm
                    ? ProtoCIDAnalyticalDataTargetTerm.ShortTerm
                    : ProtoCIDAnalyticalDataTargetTerm.LongTerm,
                Culture = _currentCultureService.GetCurrentCultureName(),
                BrokerName = _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName
            };
            // Duplicates are dropped, so "X", "Y", "X" asks for "X" and "Y" once each.
            request.Symbol.AddRange(symbolAliases.Distinct());

            var result = await _cIdCommunicator.SendRequestAsPromise(request, cancellationToken);

            if (result.Succeed)
            {
                // The translator returns null for a null entry, and Select keeps it, so the array
                // can contain null elements. An exception thrown while translating escapes
                // LoadAsync instead of becoming a Failure.
                TradingCentralTargetDownloadResult.Success successResult =
                    new TradingCentralTargetDownloadResult.Success(((ProtoCIDGetTradingCentralRes)result.Response)
                        .Data.Select(_tradingCentralTargetsTranslator.ToDomain).ToArray());
                return successResult;
            }

            _logger.Info($"Could not load target. Error: {result.Error}");

            return new TradingCentralTargetDownloadResult.Failure();
        }
    }
}
