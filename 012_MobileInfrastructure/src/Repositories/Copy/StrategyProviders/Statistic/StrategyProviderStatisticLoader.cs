/*
 * Sends strategy provider requests over the communicator: trade statistics for a date range, the
 * initial balance, and subscribe or unsubscribe for execution events. Each method first awaits the
 * communicator's readiness, then sends exactly one request and awaits its result. Statistics and
 * balance requests turn an unsuccessful result into an empty sequence or null. The subscription
 * methods ignore what the server returns.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders.Statistic
{
    /// <summary>
    /// Грузит статистику и начальный баланс
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    [Export(typeof(IStrategyProviderStatisticLoader))]
    public class StrategyProviderStatisticLoader : IStrategyProviderStatisticLoader
    {
        /// <summary>
        /// Shared empty result returned on failure, so LoadTradeStatisticAsync never returns null
        /// for an unsuccessful response.
        /// </summary>
        private static readonly ISymbolDayStatistic[] _emptyStatisticsList = new ISymbolDayStatistic[0];
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICopyStatisticTranslator _translator;


        public StrategyProviderStatisticLoader(ICIdCommunicator cIdCommunicator, ICopyStatisticTranslator translator)
        {
            _cIdCommunicator = cIdCommunicator;
            _translator = translator;
        }

        public async Task<IEnumerable<ISymbolDayStatistic>> LoadTradeStatisticAsync(IStrategyProvider strategyProvider, DateTime from, DateTime to, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            // Both bounds go to the server through the same conversion helper, and the provider is
            // identified by its Id.
            var request = new ProtoJMProviderStatisticsReq
            {
                StrategyProviderId = strategyProvider.Id,
                FromDate = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(from),
                ToDate = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(to)
            };

            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMProviderStatisticsRes>(request, cancellationToken);

            // Select is lazy: translation runs only when the caller enumerates, and every further
            // enumeration translates the protobuf items again.
            return !result.Succeed ?
                _emptyStatisticsList :
                result.Response.Statistic.Select(protoJMTraderStatistics => _translator.Translate(protoJMTraderStatistics));
        }

        public async Task<decimal?> LoadInitialBalanceAsync(IStrategyProvider strategyProvider, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMGetStrategyInitialBalanceReq { StrategyProviderId = strategyProvider.Id };
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetStrategyInitialBalanceRes>(request, cancellationToken);

            // The balance is converted using the response's own precision fields, and null signals
            // that the request did not succeed.
            return !result.Succeed ?
                (decimal?)null :
                result.Response.ToMoneyWithPrecision(result.Response.Balance);
        }

        /// <summary>
        /// The response is awaited but not inspected, so a caller cannot tell whether the
        /// subscription succeeded.
        /// </summary>
        public async Task SubscribeToExecutionEventsAsync(long strategyProviderId, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMSubscribeProviderExecutionEventsReq { StrategyProviderId = strategyProviderId };
            await _cIdCommunicator.SendRequestAsTask<ProtoJMSubscribeProviderExecutionEventsRes>(request, cancellationToken);
        }

        /// <summary>
        /// Same as subscribing: the result is awaited and discarded.
        /// </summary>
        public async Task UnsubscribeFromExecutionEventsAsync(long strategyProviderId, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMUnsubscribeProviderExecutionEventsReq { StrategyProviderId = strategyProviderId };
            await _cIdCommunicator.SendRequestAsTask<ProtoJMUnsubscribeProviderExecutionEventsRes>(request, cancellationToken);

        }
    }
}
