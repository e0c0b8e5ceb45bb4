/*
 * UI-thread adapter around the main-thread TradingCentral target view model: the base class builds
 * that view model through the factory on the main-thread dispatcher, for the given panel context,
 * and disposes it there.
 */
using System;

using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Threading;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral;

[Export(InstanceKind.templatePerDependency, typeof(IUIThreadTradingCentralTargetViewModel))]
public class
    UIThreadTradingCentralTargetViewModel : CrossThreadViewModelAdapterBase<IMainThreadTradingCentralTargetViewModel>, IUIThreadTradingCentralTargetViewModel
{
    public UIThreadTradingCentralTargetViewModel(IPanelContext panelContext,
                                                 Func<IPanelContext, IMainThreadTradingCentralTargetViewModel> mainThreadTargetViewModelFactory,
                                                 IMainThreadDispatcher mainThreadDispatcher,
                                                 IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        : base(() => mainThreadTargetViewModelFactory(panelContext), mainThreadDispatcher, privateCancellationTokenFactory)
    {
    }

    /// <summary>
    /// Null until the queued creation has run on the main thread; the base raises all property
    /// changes when it is set.
    /// </summary>
    public IMainThreadTradingCentralTargetViewModel MainThreadTradingCentralViewModel => ViewModel;
}
