using System;
using System.Collections.Generic;
using System.Linq;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public partial class GetTickBarsHistoryPromise
{
    private void OnHistoryReceived(PromiseResultWithResponse response)
    {
        // A failed transport or an unexpected response type is reported as a connection problem.
        if (!response.Succeed || response.Response is not ProtoGetTickbarsRes getTickbarsRes)
        {
            RaiseCompleted(ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.ConnectionProblem));
            return;
        }

        if (getTickbarsRes.ShouldSerializeErrorCode())
        {
            var errorType = getTickbarsRes.ErrorCode == "REQUEST_FREQUENCY_EXCEEDED"
                ? ChartSourceErrorType.RequestFrequencyExceeded
                : ChartSourceErrorType.Unknown;

            RaiseCompleted(ChartSourcePromiseResult.CreateFailed(errorType));
            return;
        }

        // The period's numeric value is its tick count, used as the volume of bars sent without one.
        var defaultVolume = (uint)_protoPeriod;
        var digits = _symbolModel.DigitsInfo.Digits;

        try
        {
            List<TrendBar> bars = getTickbarsRes.Tickbar
                .OrderBy(protoTickbar => protoTickbar.CreateTimestamp)
                .Select(protoTickbar => _protoTickBarTranslator.Translate(protoTickbar, digits, defaultVolume,
                    UnixTimeFormatHelper.Min))
                .ToList();

            RaiseCompleted(ChartSourcePromiseResult.CreateSuccess(new TrendBarsSourceData(bars), getTickbarsRes.HasMore));
        }
        catch (OverflowException)
        {
            // The translator throws on prices out of range; such a reply cannot be shown.
            RaiseCompleted(ChartSourcePromiseResult.CreateFailed(ChartSourceErrorType.InvalidData));
        }
    }
}
