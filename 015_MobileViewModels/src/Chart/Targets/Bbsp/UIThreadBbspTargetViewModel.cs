/*
 * UI-thread adapter for a main-thread Bbsp target view model. It is built on the cross-thread
 * adapter base, which receives a dispatcher and a cancellation token factory.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Threading;
using System;

namespace Mobile.ViewModels.Chart.Targets.Bbsp;

[Export(typeof(IUIThreadBbspTargetViewModel), Kind = InstanceKind.FactoryMethod)]
public class UIThreadBbspTargetViewModel : CrossThreadViewModelAdapterBase<IMainThreadBbspTargetViewModel>, IUIThreadBbspTargetViewModel
{
    public UIThreadBbspTargetViewModel(
        IPanelContext panelContext,
        Func<IPanelContext, IMainThreadBbspTargetViewModel> mainThreadTargetViewModelFactory, 
        IMainThreadDispatcher mainThreadDispatcher, 
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        : base(() => mainThreadTargetViewModelFactory(panelContext), mainThreadDispatcher, privateCancellationTokenFactory)
    {

    }

    public IMainThreadBbspTargetViewModel MainThreadTradingCentralViewModel => ViewModel;
}
