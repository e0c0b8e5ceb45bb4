/*
 * Requests a symbol's current tickbar from the server and completes with the first spot quote for
 * that symbol, as a chart quote built from its timestamp, bid and ask. The constructor registers
 * the spot-event handler and then sends the request, so the handler is in place before any reply
 * arrives. If no matching event arrives within five seconds, the base timer calls OnTimeout, which
 * completes with no quote. Cleanup removes the handler, so later spot events no longer reach this
 * promise.
 */
using Core.Tools.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Symbol.Quotes;

namespace Mobile.Infrastructure.Server.ChartSource;

public class GetSymbolLiveQuotePromise : PromiseWithTimeoutBase<GetSymbolLiveQuotePromiseResult>
{
    private const int TimeoutInSeconds = 5;

    /// <summary>
    /// Sent as the Period of the request built in CreateRequest.
    /// </summary>
    private const ProtoTickbarPeriod AnyProtoTickbarPeriod = (ProtoTickbarPeriod)90; // Any

    private readonly IServerCommunicator _communicator;

    private readonly IProtoSpotEventToSpotQuoteTranslator _protoSpotEventToSpotQuoteTranslator;

    private readonly ISymbol _symbolModel;

    [Obsolete("Use async await instead")]
    public GetSymbolLiveQuotePromise(
        ISymbol symbolModel,
        IServerCommunicator communicator,
        IProtoSpotEventToSpotQuoteTranslator protoSpotEventToSpotQuoteTranslator,
        IPowerConsumingMainThreadTimerFactory timerFactory,
        CancellationToken cancellationToken)
        : base(timerFactory, TimeoutInSeconds.Seconds(), cancellationToken)
    {
        _symbolModel = symbolModel;
        _communicator = communicator;
        _protoSpotEventToSpotQuoteTranslator = protoSpotEventToSpotQuoteTranslator;

        _communicator.RegisterCallback<ProtoSpotEvent>(OnProtoSpotEventReceived);
        _communicator.SendRequestWithoutSubscription(CreateRequest());
    }

    /// <summary>
    /// Other symbols' events and events with no timestamp set are ignored, and the promise keeps
    /// waiting for a later event or the timeout.
    /// </summary>
    private void OnProtoSpotEventReceived(ProtoSpotEvent protoSpotEvent, string _)
    {
        if (protoSpotEvent.SymbolId != _symbolModel.Id || !protoSpotEvent.ShouldSerializeTimestamp())
        {
            return;
        }

        var spotQuote = _protoSpotEventToSpotQuoteTranslator.Translate(protoSpotEvent);

        // The chart quote needs a time, so a translated quote with no timestamp ends with an
        // exception instead of a result.
        if (!spotQuote.Timestamp.HasValue)
        {
            throw new InvalidOperationException();
        }

        var result = new GetSymbolLiveQuotePromiseResult(
            true,
            new ChartQuote(spotQuote.Timestamp.Value.ToDateTimeFromMilliseconds(),
                (double?)spotQuote.Bid,
                (double?)spotQuote.Ask));

        RaiseCompleted(result);
    }

    private ProtoCurrentTickbarReq CreateRequest()
    {
        return new ProtoCurrentTickbarReq
        {
            SymbolId = (ulong)_symbolModel.Id,
            Period = AnyProtoTickbarPeriod
        };
    }

    /// <summary>
    /// A timeout is still reported as success, with a null ChartQuote, so callers tell "no live
    /// quote" apart by the null quote and not by the flag.
    /// </summary>
    protected override void OnTimeout()
    {
        RaiseCompleted(new GetSymbolLiveQuotePromiseResult(true, null));
    }

    protected override void Cleanup()
    {
        base.Cleanup();

        _communicator.UnregisterCallback<ProtoSpotEvent>(OnProtoSpotEventReceived);
    }
}
