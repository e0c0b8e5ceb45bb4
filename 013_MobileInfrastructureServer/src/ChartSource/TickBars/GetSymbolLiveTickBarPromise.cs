/*
 * Asks the server for the current tick bar of one symbol and tick period, and completes as a
 * success carrying no bar when the timeout passes first. The constructor converts the period to
 * its proto form, listens for spot events and then sends a one-off request, so work begins as soon
 * as the promise is built. MatchingPeriod tests incoming tick bars against the requested period,
 * and Cleanup stops the spot-event listening.
 */
using System.Threading;
using Core.BrokerConfiguration;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Connection.Translators;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public partial class GetSymbolLiveTickBarPromise : PromiseWithTimeoutBase<GetSymbolLiveTickBarPromiseResult>
{
    /// <summary>
    /// After five seconds OnTimeout resolves the promise.
    /// </summary>
    private const int TimeoutInSeconds = 5;
    
    private readonly IServerCommunicator _communicator;
    private readonly ProtoTickbarPeriod _period;
    private readonly IProtoTickBarTranslator _protoTickBarTranslator;

    private readonly ISymbol _symbolModel;

    public GetSymbolLiveTickBarPromise(
        ISymbol symbolModel,
        TickFramePeriod tickFramePeriod,
        IServerCommunicator communicator,
        IProtoTickBarTranslator protoTickBarTranslator,
        IPowerConsumingMainThreadTimerFactory timerFactory,
        CancellationToken cancellationToken)
        : base(timerFactory, TimeoutInSeconds.Seconds(), cancellationToken)
    {
        _symbolModel = symbolModel;
        _period = tickFramePeriod.Value.ToProto();
        _communicator = communicator;
        _protoTickBarTranslator = protoTickBarTranslator;
        
        // The listener is registered before the request is sent, so a reply that comes back at
        // once is still observed.
        _communicator.RegisterCallback<ProtoSpotEvent>(OnProtoSpotEventReceived);
        _communicator.SendRequestWithoutSubscription(CreateRequest());
    }

    private ProtoCurrentTickbarReq CreateRequest()
    {
        return new ProtoCurrentTickbarReq()
        {
            SymbolId = (ulong)_symbolModel.Id,
            Period = _period
        };
    }

    protected override void OnTimeout()
    {
        // A timeout is a success with no bar and no quote time rather than a failure, so callers
        // proceed as if there were no live bar.
        RaiseCompleted(GetSymbolLiveTickBarPromiseResult.CreateSuccess(null, null));
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        // Unregistering here stops spot events from reaching this promise once it has finished.
        _communicator.UnregisterCallback<ProtoSpotEvent>(OnProtoSpotEventReceived);
    }

    private bool MatchingPeriod(ProtoTickbar b)
    {
        // True only when the bar's period equals the proto period converted in the constructor.
        return b.Period == _period;
    }
}
