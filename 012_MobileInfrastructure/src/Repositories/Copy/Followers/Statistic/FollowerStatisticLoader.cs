/*
 * Fetches a follower's per-symbol daily statistics and initial balance from the server. Each call
 * first waits for the communicator to be ready, then sends a request keyed by trader login and
 * plant id. A failed response becomes an empty list or null rather than an exception.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Server.Statistic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers.Statistic
{
    [Export(typeof(IFollowerStatisticLoader))]
    public class FollowerStatisticLoader : IFollowerStatisticLoader
    {
        /// <summary>
        /// One shared empty result is used for failed statistic requests.
        /// </summary>
        private static readonly ISymbolDayStatistic[] _emptyStatisticsList = [];
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICopyStatisticTranslator _translator;

        public FollowerStatisticLoader(ICIdCommunicator cIdCommunicator, ICopyStatisticTranslator translator)
        {
            _cIdCommunicator = cIdCommunicator;
            _translator = translator;
        }

        public async Task<IEnumerable<ISymbolDayStatistic>> LoadTradeStatisticAsync(
            IFollower follower,
            DateTime from,
            DateTime to,
            IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMTraderStatisticsReq
            {
                TraderLogin = follower.TraderLogin,
                PlantId = follower.PlantId,
                FromDate = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(from),
                ToDate = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(to),
            };

            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMTraderStatisticsRes>(request, cancellationToken);
            // Select is lazy, so translation runs when the caller enumerates and repeats on each
            // enumeration. FollowerStatisticRepository materializes the result once with ToArray.
            var statistics = result.Succeed ?
                result.Response.Statistic.Select(statistics => _translator.Translate(statistics)) :
                _emptyStatisticsList;

            return statistics;
        }

        public async Task<decimal?> LoadInitialBalanceAsync(IFollower follower, IPublicCancellationToken cancellationToken)
        {
            await _cIdCommunicator.ReadyAsync(cancellationToken);

            var request = new ProtoJMGetTraderInitialBalanceReq
            {
                TraderLogin = follower.TraderLogin,
                PlantId = follower.PlantId
            };

            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetTraderInitialBalanceRes>(request, cancellationToken);

            // Null on failure leaves the default to the caller; FollowerStatisticRepository uses
            // 0. A successful balance arrives in cents and is converted to money.
            return result.Succeed
                ? result.Response.Balance.ToMoneyFromCents()
                : null;
        }
    }
}
