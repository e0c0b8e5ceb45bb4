/*
 * Promise that refreshes a symbol's market depth. It subscribes to the symbol and succeeds once
 * both its ask and bid depth models have reported an update. It fails right away if the
 * subscription manager or the repository is not ready. It also fails when the timeout timer ticks
 * or when either service changes readiness, whichever comes first. Cleanup detaches all handlers,
 * disposes the timer and drops the subscription.
 */
using Core.Container;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached;

[Export(InstanceKind.Instance, typeof(IRefreshSymbolMarketDepthPromise))]
public class RefreshSymbolMarketDepthPromise : Promise<PromiseResult>, IRefreshSymbolMarketDepthPromise
{
    private readonly IMarketDepthModel _askMarketDepthModel;
    private readonly IMarketDepthModel _bidMarketDepthModel;
    private readonly IMarketDepthRepository _marketDepthRepository;
    private readonly IMarketDepthSubscriptionManager _marketDepthSubscriptionManager;
    private readonly ISubscription _subscription;
    private readonly IPowerConsumingMainThreadTimer _timeoutTimer;
    /// <summary>
    /// Ask and bid updates arrive separately and in either order, so each side keeps its own flag.
    /// </summary>
    private bool _askMarketDepthUpdated;
    private bool _bidMarketDepthUpdated;

    [Obsolete("Use async await instead")]
    public RefreshSymbolMarketDepthPromise(ISymbol symbolModel, IMarketDepthRepository marketDepthRepository,
        IMarketDepthSubscriptionManager marketDepthSubscriptionManager,
        IPowerConsumingMainThreadTimerFactory powerConsumingMainThreadTimerFactory,
        IRefreshMarketDepthTimeoutProvider refreshMarketDepthTimeoutProvider)
    {
        _marketDepthRepository = marketDepthRepository;
        _marketDepthSubscriptionManager = marketDepthSubscriptionManager;
        // On this early failure the models, timer and subscription stay null, and Cleanup
        // null-checks them for that reason.
        if (!_marketDepthSubscriptionManager.IsReady || !_marketDepthRepository.IsReady)
        {
            RaiseFailed();
            return;
        }

        _subscription = _marketDepthSubscriptionManager.Subscribe(symbolModel.Id, false);
        _askMarketDepthModel = _marketDepthRepository.GetMarketDepthForSymbol(symbolModel, MarketDepthQuoteType.Ask);
        _bidMarketDepthModel = _marketDepthRepository.GetMarketDepthForSymbol(symbolModel, MarketDepthQuoteType.Bid);

        _timeoutTimer = powerConsumingMainThreadTimerFactory.Create(ScheduleMode.OneShotPostpone);
        // The interval comes from the timeout provider. A tick means the two updates did not both
        // arrive in time.
        _timeoutTimer.Interval = refreshMarketDepthTimeoutProvider.Timeout;
        _timeoutTimer.Start();
        _timeoutTimer.Tick += OnTimeoutTimerTick;

        _marketDepthRepository.IsReadyChanged += OnMarketDepthRepositoryIsReadyChanged;
        _marketDepthSubscriptionManager.IsReadyChanged += OnMarketDepthSubscriptionManagerIsReadyChanged;
        _askMarketDepthModel.MarketDepthUpdated += OnAskMarketDepthUpdated;
        _bidMarketDepthModel.MarketDepthUpdated += OnBidMarketDepthUpdated;
    }

    private void OnTimeoutTimerTick()
    {
        RaiseFailed();
    }

    private void OnBidMarketDepthUpdated()
    {
        _bidMarketDepthUpdated = true;
        CheckIfCompleted();
    }

    private void OnAskMarketDepthUpdated()
    {
        _askMarketDepthUpdated = true;
        CheckIfCompleted();
    }

    private void CheckIfCompleted()
    {
        // Success needs both sides: if ask updates and then bid, completion happens in the bid
        // callback.
        if (_askMarketDepthUpdated && _bidMarketDepthUpdated)
        {
            RaiseCompleted(PromiseResult.Success);
        }
    }

    /// <summary>
    /// Any readiness change fails the promise, not only a drop to not-ready.
    /// </summary>
    private void OnMarketDepthSubscriptionManagerIsReadyChanged()
    {
        RaiseFailed();
    }

    private void OnMarketDepthRepositoryIsReadyChanged()
    {
        RaiseFailed();
    }

    private void RaiseFailed()
    {
        RaiseCompleted(PromiseResult.Failure);
    }

    protected override void Cleanup()
    {
        _marketDepthRepository.IsReadyChanged -= OnMarketDepthRepositoryIsReadyChanged;
        _marketDepthSubscriptionManager.IsReadyChanged -= OnMarketDepthSubscriptionManagerIsReadyChanged;
        if (_askMarketDepthModel is not null)
            _askMarketDepthModel.MarketDepthUpdated -= OnAskMarketDepthUpdated;
        if (_bidMarketDepthModel is not null)
            _bidMarketDepthModel.MarketDepthUpdated -= OnBidMarketDepthUpdated;
        if (_timeoutTimer is not null)
        {
            _timeoutTimer.Tick -= OnTimeoutTimerTick;
            _timeoutTimer.Dispose();
        }

        // The subscription is dropped after the handlers are removed, and the base promise cleanup
        // runs last.
        _subscription?.Unsubscribe();
        base.Cleanup();
    }
}
