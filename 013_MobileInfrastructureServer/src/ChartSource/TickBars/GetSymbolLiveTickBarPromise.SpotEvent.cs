using System;
using System.Linq;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public partial class GetSymbolLiveTickBarPromise
{
    /// <summary>
    /// Completes with the current bar of the requested period from the first spot event of the
    /// symbol that carries one. Other events are ignored and the promise keeps waiting.
    /// </summary>
    private void OnProtoSpotEventReceived(ProtoSpotEvent protoSpotEvent, string _)
    {
        if (protoSpotEvent.SymbolId != _symbolModel.Id)
        {
            return;
        }

        ProtoTickbar protoTickbar = protoSpotEvent.Tickbar.FirstOrDefault(MatchingPeriod);
        if (protoTickbar == null)
        {
            return;
        }

        DateTime? lastQuoteTime = protoSpotEvent.ShouldSerializeTimestamp()
            ? protoSpotEvent.Timestamp.ToDateTimeFromMilliseconds()
            : null;

        // The period's numeric value is its tick count, used as the volume when the bar has none.
        var liveTickBar = _protoTickBarTranslator.Translate(protoTickbar, _symbolModel.DigitsInfo.Digits, (uint)_period,
            UnixTimeFormatHelper.Min);

        RaiseCompleted(GetSymbolLiveTickBarPromiseResult.CreateSuccess(liveTickBar, lastQuoteTime));
    }
}
