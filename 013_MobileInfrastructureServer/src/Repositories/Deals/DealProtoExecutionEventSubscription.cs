/*
 * Bridges execution events from the communicator to the Received event. Activate registers the
 * callback and creates a cancellation token for the active period; Suspend unregisters the
 * callback and cancels that token. Each qualifying event starts a translation in the background.
 * The result is raised only if the token of the period the translation started in is still
 * uncanceled, and it is raised on the main thread when a dispatcher is available.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

/// <summary>
/// While active, turns every deal that closed (part of) a position, as execution events bring
/// them, into a closing light deal and passes it on through Received on the main thread. A deal
/// still being translated when the subscription is suspended is dropped.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDealProtoExecutionEventSubscription))]
public sealed class DealProtoExecutionEventSubscription : IDealProtoExecutionEventSubscription, IDisposable
{
    private readonly IServerCommunicator _serverCommunicator;
    private readonly IClosingProtoDealToLightDealTranslator _closingProtoDealToLightDealTranslator;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    /// <summary>
    /// Non-null exactly while the subscription is active; each activation gets its own token.
    /// </summary>
    private IPrivateCancellationToken _activeToken;

    public DealProtoExecutionEventSubscription(
        IServerCommunicator serverCommunicator,
        IClosingProtoDealToLightDealTranslator closingProtoDealToLightDealTranslator,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _serverCommunicator = serverCommunicator;
        _closingProtoDealToLightDealTranslator = closingProtoDealToLightDealTranslator;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
    }

    public event Action<IClosingLightDeal>? Received;

    public void Activate()
    {
        // A second Activate does nothing, so the callback is never registered twice.
        if (_activeToken != null)
        {
            return;
        }

        _activeToken = _privateCancellationTokenFactory.Create();
        _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnExecution);
    }

    public void Suspend()
    {
        if (_activeToken == null)
        {
            return;
        }

        _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnExecution);
        // Cancel comes before Dispose, so translations started in this period see the cancellation
        // and drop their result.
        _activeToken.Cancel();
        _activeToken.Dispose();
        _activeToken = null;
    }

    private void OnExecution(ProtoExecutionEvent executionEvent, string clientMessageId)
    {
        var deal = executionEvent.Deal;
        // Events without a deal, or whose deal has no close detail, are ignored; the token check
        // skips an event that reaches the callback after Suspend.
        if (deal?.ClosePositionDetail == null || _activeToken == null)
        {
            return;
        }

        // The token of the current period is passed in, so a translation started now stays
        // canceled even if the subscription is activated again later.
        Translate(deal, _activeToken.PublicToken);
    }

    /// <summary>
    /// Runs as a fire-and-forget async method; a cancellation thrown by the translator ends it
    /// quietly.
    /// </summary>
    private async void Translate(ProtoDeal deal, IPublicCancellationToken cancellationToken)
    {
        Result<IClosingLightDeal> result;
        try
        {
            result = await _closingProtoDealToLightDealTranslator.TranslateAsync(deal, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        // The token is checked again after the await, because the translator may finish without
        // throwing after Suspend.
        if (cancellationToken.IsCanceled || result is not Ok<IClosingLightDeal> { Value: var closingLightDeal })
        {
            return;
        }

        var dispatcher = InfrastructureServices.MainThreadDispatcher;
        // Off the main thread the raise is posted to the dispatcher; on the main thread, or with
        // no dispatcher, it runs right away.
        if (!ThreadAssert.IsOnMainThread && dispatcher != null)
        {
            _ = dispatcher.ExecuteAsync(() => RaiseReceived(closingLightDeal, cancellationToken), nameof(DealProtoExecutionEventSubscription));
            return;
        }

        RaiseReceived(closingLightDeal, cancellationToken);
    }

    private void RaiseReceived(IClosingLightDeal closingLightDeal, IPublicCancellationToken cancellationToken)
    {
        // Checked once more, because Suspend may run between the posting to the dispatcher and the
        // posted call.
        if (!cancellationToken.IsCanceled)
        {
            Received.Raise(closingLightDeal);
        }
    }

    public void Dispose()
    {
        // Disposing suspends, which unregisters the callback and cancels the token if the
        // subscription is active.
        Suspend();
    }
}
