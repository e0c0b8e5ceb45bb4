/*
 * Declares the UI-thread Bbsp target view model, which exposes an IMainThreadBbspTargetViewModel
 * through MainThreadTradingCentralViewModel.
 */
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Threading;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Chart.Context;
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp;

public interface IUIThreadBbspTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IMainThreadBbspTargetViewModel MainThreadTradingCentralViewModel { get; }
}
