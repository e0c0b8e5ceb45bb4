/*
 * Holds the main-thread Trading Central target view model behind one property, with change
 * notification and disposal inherited.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Threading;
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Chart.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral;

public interface IUIThreadTradingCentralTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IMainThreadTradingCentralTargetViewModel MainThreadTradingCentralViewModel { get; }
}
