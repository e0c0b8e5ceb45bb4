/*
 * Acts both as the factory and callback target for the deferred-exchanger states and as the event
 * facade that DeferExchanger listens to. States report results through the On... methods, which
 * re-raise them as the ReadyToRequestExchanger, ExchangerReceived, FailedToReceiveExchanger and
 * Changed events. DeferExchanger reacts to those events by moving to the next state. The Create...
 * methods build each state around this context: the pending state gets the async manager and asset
 * repository, and the initialized state gets the spot-quote subscription manager. It also listens
 * to the system ready monitor and raises Disconnected when the system stops being ready.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Exchangers.States;

namespace Mobile.Domain.Symbols.Exchangers;

public class AutoSubscribingDeferExchangerContext :
    Mobile.Domain.TestInstrumentation.MemoryTrackingObject,
    IDeferExchangerContext,
    IDeferExchangerContextFacade,
    IDisposable,
    IIsReadyChangedListener
{
    private readonly IAssetRepository _assetRepository;
    private readonly IExchangerAsyncManager _exchangerAsyncManager;
    /// <summary>
    /// Single promise handed to every GetRelatedSymbolsAsync caller. It is completed once, with
    /// either success or failure.
    /// </summary>
    private readonly Promise<GetRelatedSymbolsPromiseResult> _getRelatedSymbolsPromise;
    private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
    private readonly ISystemReadyMonitor _systemReadyMonitor;
    /// <summary>
    /// Set by whichever of the success or failure callbacks runs first, so the promise is completed
    /// at most once and later calls are ignored.
    /// </summary>
    private bool _isPromiseCompleted;

    public AutoSubscribingDeferExchangerContext(IAsset fromAsset, IAsset toAsset,
        IExchangerAsyncManager exchangerAsyncManager, ISystemReadyMonitor systemReadyMonitor,
        IAssetRepository assetRepository, ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager)
    {
        FromAsset = fromAsset;
        ToAsset = toAsset;
        _exchangerAsyncManager = exchangerAsyncManager;
        _systemReadyMonitor = systemReadyMonitor;
        _assetRepository = assetRepository;
        _getRelatedSymbolsPromise = new Promise<GetRelatedSymbolsPromiseResult>();
        // Listening starts in the constructor, so Dispose must run to remove this context from the
        // monitor.
        _systemReadyMonitor.IsReadyChangedEvent.AddListener(this, true);
        _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
    }

    public IAsset FromAsset { get; }

    public IAsset ToAsset { get; }

    public void OnChanged()
    {
        Changed.Raise();
    }

    public void OnRelatedSymbolsReceived(IEnumerable<ISymbol> symbols)
    {
        if (_isPromiseCompleted)
            return;
        _isPromiseCompleted = true;

        var promiseResult = GetRelatedSymbolsPromiseResult.CreateSuccess(symbols);
        _getRelatedSymbolsPromise.RaiseCompleted(promiseResult);
    }

    public void OnFailedToReceiveRelatedSymbols()
    {
        if (_isPromiseCompleted)
            return;
        _isPromiseCompleted = true;

        var promiseResult = GetRelatedSymbolsPromiseResult.CreateFailure();
        _getRelatedSymbolsPromise.RaiseCompleted(promiseResult);
    }

    public IDeferExchangerState CreateInitialized(IAssetExchanger assetExchanger)
    {
        return new AutoSubscribingInitializedState(assetExchanger, this, _spotQuoteSubscriptionManager);
    }

    public IDeferExchangerState CreateDisconnected()
    {
        return new DisconnectedExchangerState(this);
    }

    public IDeferExchangerState CreateFailed()
    {
        return new FailedExchangerState(this);
    }

    public IDeferExchangerState CreateRequesting(IPromise<CreateExchangerResult> createExchangerPromise)
    {
        return new RequestingExchangerState(createExchangerPromise, this);
    }

    public IDeferExchangerState CreateObsoleteAssetsState()
    {
        return new ObsoleteAssetsExchangerState(this);
    }

    public void OnExchangerReceived(IAssetExchanger assetExchanger)
    {
        ExchangerReceived.Raise(assetExchanger);
    }

    public void OnFailedToReceiveExchanger()
    {
        FailedToReceiveExchanger.Raise();
    }

    public void OnExchangerAsyncManagerReady()
    {
        ReadyToRequestExchanger.Raise();
    }

    public IDeferExchangerState CreateDisposed()
    {
        return new DisposedExchangerState();
    }

    /// <summary>
    /// DeferExchanger starts in this pending state, which receives the async manager and repository
    /// it needs to request an exchanger.
    /// </summary>
    public IDeferExchangerState CreateInitialState()
    {
        return new PendingExchangerState(this, _exchangerAsyncManager, _assetRepository);
    }

    public event Action Changed;

    public IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbolsAsync()
    {
        return _getRelatedSymbolsPromise;
    }

    public event Action ReadyToRequestExchanger;
    public event Action<IAssetExchanger> ExchangerReceived;
    public event Action FailedToReceiveExchanger;
    public event Action Disconnected;

    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        // Only a drop to not-ready is forwarded. Becoming ready again raises nothing here.
        if (!_systemReadyMonitor.IsReady)
        {
            Disconnected.Raise();
        }
    }

    public void Dispose()
    {
        _systemReadyMonitor.IsReadyChangedEvent.RemoveListener(this);
    }
}
