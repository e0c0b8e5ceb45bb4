/*
 * Declares the contract for the UI-thread side of the chart's trade collection. It is a disposable
 * view model that reports readiness and gives access to its main-thread counterpart.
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
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades
{
    public interface IUIThreadChartPriceScrollableCollectionViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IReadyStatusProvider
    {
        /// <summary>
        /// Readiness can be observed in two ways: through this Action event, or by adding listeners
        /// to IsReadyChangedEvent.
        /// </summary>
        event Action IsReadyChanged;
        bool IsReady { get; }
        IEvent<IIsReadyChangedListener> IsReadyChangedEvent { get; }
        IMainThreadChartPriceScrollableCollectionViewModel MainThreadViewModel { get; }
    }
}
