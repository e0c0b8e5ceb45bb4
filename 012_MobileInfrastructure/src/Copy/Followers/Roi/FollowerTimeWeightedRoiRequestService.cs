/*
 * Loads a follower's time-weighted ROI from the server in two forms: a series over a chosen period
 * and a single all-time figure. Both methods assert the main thread and build a request that
 * identifies the trader by plant id and trader login. Each sends it through the communicator and
 * returns null when the token was cancelled or the response is missing or unsuccessful. The series
 * request takes its start from CreateTimeSpan and converts each returned item with the injected
 * translator.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Copy;

namespace Mobile.Infrastructure.Copy.Followers.Roi
{
    [Export(typeof(IFollowerTimeWeightedRoiRequestService))]
    public class FollowerTimeWeightedRoiRequestService : ReadyStatusWrapper, IFollowerTimeWeightedRoiRequestService
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly Mobile.Infrastructure.Translators.IFollowerTimeWeightedRoiTranslator _roiTranslator;
        private readonly Mobile.Infrastructure.Server.Copy.IStrategyRoiPeriodDateCalculator _strategyRoiPeriodDateCalculator;

        public FollowerTimeWeightedRoiRequestService(ICIdCommunicator cIdCommunicator, Mobile.Infrastructure.Translators.IFollowerTimeWeightedRoiTranslator roiTranslator, Mobile.Infrastructure.Server.Copy.IStrategyRoiPeriodDateCalculator strategyRoiPeriodDateCalculator) : base(cIdCommunicator)
        {
            ThreadAssert.IsMain();
            _cIdCommunicator = cIdCommunicator;
            _roiTranslator = roiTranslator;
            _strategyRoiPeriodDateCalculator = strategyRoiPeriodDateCalculator;
        }

        public async Task<ITimeWeightedRoi[]?> LoadRoiAsync(IFollower follower,StrategyRoiPeriod strategyRoiPeriod, DateTime to,IPublicCancellationToken publicCancellationToken)
        {
            ThreadAssert.IsMain();

            // Details may be null, so the creation time can be missing; CreateTimeSpan then falls
            // back to the end time.
            var creationUtcTime = follower.StrategyProvider.Details?.CreationUtcTime;
            var from = CreateTimeSpan(strategyRoiPeriod, creationUtcTime, to);

            var request = new ProtoJMTWRoiByTraderReq
            {
                FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(@from.Date),
                ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(to),
            };

            // The request takes a list of traders, but only this follower's trader is added;
            // unlike the all-time request, Environment is sent too.
            request.Trader.Add(new ProtoJMTrader
            {
                PlantId = follower.PlantId,
                TraderLogin = follower.TraderLogin,
                Environment = follower.Environment
            });

            var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMTWRoiByTraderRes>(request, publicCancellationToken).HandleCancellation();

            // The response may be null after HandleCancellation, so the null-conditional check
            // covers both a missing and an unsuccessful reply.
            if (publicCancellationToken.IsCanceled || response?.Succeed != true)
            {
                return null;
            }

            return response.Response.Roi.Select(_roiTranslator.ToDomain).ToArray();
        }

        public async Task<decimal?> LoadAllTimeRoiAsync(IFollower follower, IPublicCancellationToken publicCancellationToken)
        {
            ThreadAssert.IsMain();

            var request = new ProtoJMGetAllTimeTWRoiByTraderReq
            {
                PlantId = follower.PlantId,
                TraderLogin = follower.TraderLogin,
            };

            var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetAllTimeTWRoiByTraderRes>(request, publicCancellationToken).HandleCancellation();

            if (publicCancellationToken.IsCanceled || response?.Succeed != true)
            {
                return null;
            }

            // The server value is converted with ToMoneyFromCents before being returned as a
            // decimal.
            return response.Response.TraderAllTimeTWRoi.ToMoneyFromCents();
        }

        /// <summary>
        /// Returns the start of the range. For All it uses the strategy's creation time, or 'to'
        /// itself when that is unknown, which after .Date gives a range covering only the day of
        /// 'to'. Any other period is computed back from 'to' by the injected calculator.
        /// </summary>
        private DateTime CreateTimeSpan(StrategyRoiPeriod strategyRoiPeriod, DateTime? strategyCreationUtcTime, DateTime to)
        {
            if (strategyRoiPeriod == StrategyRoiPeriod.All)
            {
                return strategyCreationUtcTime ?? to;
            }

            return _strategyRoiPeriodDateCalculator.CalculateStartDate(to, strategyRoiPeriod);
        }
    }
}
