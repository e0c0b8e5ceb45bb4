/*
 * Container-registered factory, one instance per container, that holds the gesture recognizer
 * factories, the main thread dispatcher, the tap-service factory and the token factory. It
 * combines them with a panel context, a view model and a grid area to build a controller. Each
 * Create call returns a new controller that makes its own recognizers, tap service and token, and
 * subscribes to the panel's mode, so every controller has to be disposed on its own.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades;

[Export(InstanceKind.SingleInstancePerContainer, typeof(IChartPriceScrollableCollectionControllerFactory))]
public class ChartPriceScrollableCollectionControllerFactory : IChartPriceScrollableCollectionControllerFactory
{
    private readonly ILongTapGestureRecognizerFactory _longTapGestureRecognizerFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private readonly ISinglePointerScrollGestureRecognizerFactory _singlePointerScrollGestureRecognizerFactory;
    private readonly ISingleTapGestureRecognizerFactory _singleTapGestureRecognizerFactory;
    private readonly ITouchGestureRecognizerFactory _touchGestureRecognizerFactory;
    /// <summary>
    /// The controller calls this once with its panel context, so each controller gets a tap service
    /// bound to its own panel.
    /// </summary>
    private readonly Func<IPanelContext, IChartPriceScrollableViewModelTapService> _uiTradeTapServiceFactory;

    public ChartPriceScrollableCollectionControllerFactory(
        ITouchGestureRecognizerFactory touchGestureRecognizerFactory,
        ISingleTapGestureRecognizerFactory singleTapGestureRecognizerFactory,
        ILongTapGestureRecognizerFactory longTapGestureRecognizerFactory,
        ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizerFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        Func<IPanelContext, IChartPriceScrollableViewModelTapService> uiTradeTapServiceFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _touchGestureRecognizerFactory = touchGestureRecognizerFactory;
        _singleTapGestureRecognizerFactory = singleTapGestureRecognizerFactory;
        _longTapGestureRecognizerFactory = longTapGestureRecognizerFactory;
        _singlePointerScrollGestureRecognizerFactory = singlePointerScrollGestureRecognizerFactory;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiTradeTapServiceFactory = uiTradeTapServiceFactory;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
    }

    /// <summary>
    /// The factory keeps no reference to the controller it returns. The caller owns it and must
    /// call its Dispose to unsubscribe handlers and release the recognizers.
    /// </summary>
    public IChartPriceScrollableCollectionController Create(IPanelContext panelContext,
        IUIThreadChartPriceScrollableCollectionViewModel uiThreadChartPriceScrollableCollectionViewModel,
        IViewWithSize gridArea)
    {
        return new ChartPriceScrollableCollectionController(panelContext,
            uiThreadChartPriceScrollableCollectionViewModel,
            _touchGestureRecognizerFactory,
            _singleTapGestureRecognizerFactory,
            _longTapGestureRecognizerFactory,
            _singlePointerScrollGestureRecognizerFactory,
            _mainThreadDispatcher,
            _uiTradeTapServiceFactory,
            gridArea,
            _privateCancellationTokenFactory);
    }
}
