/*
 * Fetches one block of historical range bars for a symbol from the server and turns the reply into
 * a chart-source result. The constructor builds the protobuf request once, bounded by an end time
 * and by either a start time or a bar count. Begin sends the request through the server
 * communicator and returns the promise itself. When the reply arrives, failures and server error
 * codes become fail results. Bars are translated with the symbol's digits, and the last bar is
 * split off as the live bar when it qualifies.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Domain.ChartSource;
using Mobile.Connection.Translators;
using Mobile.Domain.Instrumentation;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    public class GetRangeBarsHistoryPromise : Promise<ChartSourceWithLiveDataPromiseResult<TrendBar>>, IExecutablePromise<ChartSourceWithLiveDataPromiseResult<TrendBar>>
    {
        private readonly ISymbol _symbolModel;
        private readonly ProtoGetRangebarReq _protoGetRangeReq;
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IProtoRangeBarTranslator _protoRangeBarTranslator;
        /// <summary>
        /// When true, the last returned bar becomes the live bar even if its close field is set.
        /// </summary>
        private readonly bool _alwaysTakeLastBarAsLive;

        [Obsolete("Use async await instead")]
        public GetRangeBarsHistoryPromise(ISymbol symbolModel, RangeFramePeriod rangeFramePeriod, DateTime? fromTimestamp, DateTime endTime, int? barsCount, IServerCommunicator serverCommunicator, IProtoRangeBarTranslator protoRangeBarTranslator, CancellationToken cancellationToken, bool alwaysTakeLastBarAsLive)
            : base(cancellationToken)
        {
            _symbolModel = symbolModel;
            _serverCommunicator = serverCommunicator;
            _protoRangeBarTranslator = protoRangeBarTranslator;
            _alwaysTakeLastBarAsLive = alwaysTakeLastBarAsLive;

            // Height, symbol id and end time are always sent; times are milliseconds since 1970,
            // cast to unsigned 64-bit.
            _protoGetRangeReq = new ProtoGetRangebarReq
            {
                Height = (uint)rangeFramePeriod.Value,
                SymbolId = (uint)_symbolModel.Id,
                ToTimestamp = (ulong)UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(endTime)
            };

            // A start time takes precedence: if both a start time and a count are given, only the
            // start time goes into the request.
            if (fromTimestamp != null)
            {
                _protoGetRangeReq.FromTimestamp = (ulong)UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(fromTimestamp.Value);
            }
            else if (barsCount != null)
            {
                _protoGetRangeReq.Count = (uint)barsCount.Value;
            }
            else
            {
                throw new InvalidOperationException("Both fromTimestamp and count are null");
            }
        }

        public IPromise<ChartSourceWithLiveDataPromiseResult<TrendBar>> Begin()
        {
            // Any transport failure maps to ConnectionProblem; the promise returns at once and
            // completes later through RaiseCompleted.
            _serverCommunicator.SendRequestAsPromise(_protoGetRangeReq, CancellationToken)
                .OnSuccess(OnRequestSucceeded)
                .OnFailure(result => RaiseCompleted(ChartSourceWithLiveDataPromiseResult<TrendBar>.CreateFail(ChartSourceErrorType.ConnectionProblem)));

            return this;
        }

        private void OnRequestSucceeded(PromiseResultWithResponse response)
        {
            // A reply that did not succeed, or that is not a range-bar response, is also reported
            // as a connection problem.
            if (!response.Succeed || !(response.Response is ProtoGetRangebarRes protoGetRangeRes))
            {
                RaiseCompleted(ChartSourceWithLiveDataPromiseResult<TrendBar>.CreateFail(ChartSourceErrorType.ConnectionProblem));
                return;
            }

            // A set error field ends the request; only the frequency-limit code gets its own error
            // type, and every other code becomes ChartError.
            if (protoGetRangeRes.ShouldSerializeErrorCode())
            {
                ChartSourceErrorType errorType = protoGetRangeRes.ErrorCode == "REQUEST_FREQUENCY_EXCEEDED" ? ChartSourceErrorType.RequestFrequencyExceeded : ChartSourceErrorType.ChartError;

                RaiseCompleted(ChartSourceWithLiveDataPromiseResult<TrendBar>.CreateFail(errorType));
                return;
            }

            var protoBars = protoGetRangeRes.Rangebar;
            // An empty bar list still counts as success, with no live bar and the server's HasMore
            // flag passed through.
            if (protoBars == null || protoBars.Count == 0)
            {
                RaiseCompleted(ChartSourceWithLiveDataPromiseResult<TrendBar>.CreateSuccess(TrendBarsSourceData.Empty, null, protoGetRangeRes.HasMore));
                return;
            }

            int historicalBarsCount;
            TrendBar liveBar;
            // Example: five bars whose last has no close give four historical bars plus a live
            // bar; if the last bar has a close and the flag is off, all five are historical.
            if (TryGetLiveBar(protoBars, out liveBar))
                historicalBarsCount = protoBars.Count - 1;
            else
                historicalBarsCount = protoBars.Count;

            var trendBarsSourceData = new TrendBarsSourceData(historicalBarsCount);
            for (int i = 0; i < historicalBarsCount; i++)
            {
                var trendBar = _protoRangeBarTranslator.Translate(protoBars[i], _symbolModel.DigitsInfo.Digits);
                trendBarsSourceData.Add(trendBar);
            }

            RaiseCompleted(ChartSourceWithLiveDataPromiseResult<TrendBar>.CreateSuccess(trendBarsSourceData, liveBar, protoGetRangeRes.HasMore));
        }

        private bool TryGetLiveBar(IList<ProtoRangebar> protoBars, out TrendBar liveBar)
        {
            liveBar = null;
            var lastBar = protoBars[protoBars.Count - 1];
            // With the flag off, a last bar whose close field is set stays in the history.
            if (!_alwaysTakeLastBarAsLive && lastBar.ShouldSerializeClose())
                return false;

            liveBar = _protoRangeBarTranslator.Translate(lastBar, _symbolModel.DigitsInfo.Digits);
            return true;
        }
    }
}
