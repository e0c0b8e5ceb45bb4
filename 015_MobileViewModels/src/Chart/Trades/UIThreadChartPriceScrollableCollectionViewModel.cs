/*
 * UI-thread holder for a chart's price-scrollable collection view model, which must be created and
 * disposed on the main thread. The constructor queues the creation on the main dispatcher. Once
 * creation runs, IsReady turns true and listeners are notified back on the UI thread. One
 * cancellation token guards both the queued creation and the notification. Dispose cancels that
 * token before queuing the disposal on the main thread.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions;
using System;

namespace Mobile.ViewModels.Chart.Trades
{
    [Export(Is.InstancePerScope, typeof (IUIThreadChartPriceScrollableCollectionViewModel))]
    public class UIThreadChartPriceScrollableCollectionViewModel : ViewModel, IUIThreadChartPriceScrollableCollectionViewModel
    {
        /// <summary>
        /// Its public token goes to the queued creation and to the ready notifications, so Dispose
        /// can drop any that have not run yet.
        /// </summary>
        private readonly IPrivateCancellationToken _cancellationToken;
        private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly Func<IPanelContext, IMainThreadChartPriceScrollableCollectionViewModel> _mainThreadViewModelFactory;
        private readonly IPanelContext _panelContext;
        private readonly IUIThreadDispatcher _uiThreadDispatcher;
        private bool _isReady;
        private IMainThreadChartPriceScrollableCollectionViewModel _mainThreadViewModel;

        public UIThreadChartPriceScrollableCollectionViewModel(IPanelContext panelContext,
            Func<IPanelContext, IMainThreadChartPriceScrollableCollectionViewModel> mainThreadViewModelFactory,
            IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            ThreadAssert.IsUI();

            _isReadyChangedEvent = new Event<IIsReadyChangedListener>(ThreadKind.UI, true);
            _panelContext = panelContext;
            _mainThreadViewModelFactory = mainThreadViewModelFactory;
            _mainThreadDispatcher = mainThreadDispatcher;
            _uiThreadDispatcher = uiThreadDispatcher;
            _cancellationToken = privateCancellationTokenFactory.Create();

            // Creation is asynchronous, so MainThreadViewModel stays null until IsReady becomes
            // true.
            _mainThreadDispatcher.ExecuteAsync(CreateMainThreadViewModel,
                "UIThreadChartPriceScrollableCollectionViewModel.CreateMainThreadViewModel",
                DispatcherPriority.Normal, _cancellationToken.PublicToken);
        }

        public event Action IsReadyChanged;

        public bool IsReady
		{
			get => _isReady;
			private set
			{
				// The value is stored at once on the calling main thread. The listeners and
				// IsReadyChanged run later on the UI thread, and not at all if Dispose cancels
				// first.
				_isReady = value;
				_uiThreadDispatcher.ExecuteAsync(() =>
				{
					_isReadyChangedEvent.ForEachListener(listener => listener.OnIsReadyChanged(this));
					IsReadyChanged?.Invoke();
				}, "UIThreadChartPriceScrollableCollectionViewModel.IsReady", DispatcherPriority.Normal, _cancellationToken.PublicToken);
			}
		}

        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;

        public IMainThreadChartPriceScrollableCollectionViewModel MainThreadViewModel
        {
            get => _mainThreadViewModel;
            private set => SetProperty(ref _mainThreadViewModel, value);
        }

		private void CreateMainThreadViewModel()
        {
            ThreadAssert.IsMain();

            // The view model is assigned before IsReady is set, so a listener reacting to
            // readiness finds it already in place.
            MainThreadViewModel = _mainThreadViewModelFactory(_panelContext);
            IsReady = true;
        }

        private void DisposeInMainThread()
        {
            // Null when the queued creation was cancelled before it ran.
            MainThreadViewModel?.Dispose();
        }

        public override void Dispose()
        {
            ThreadAssert.IsUI();

            // Cancelling first drops any queued creation and notifications. The disposal is queued
            // without the token, so it still runs on the main thread.
            _cancellationToken.Cancel();
            _mainThreadDispatcher.ExecuteAsync(DisposeInMainThread, "UIThreadChartPriceScrollableCollectionViewModel.DisposeInMainThread");
            base.Dispose();
        }
    }
}
