/*
 * Turns touch gestures on a chart panel's grid area into selecting, dragging and long-tapping its
 * price-scrollable items. The constructor builds touch, single-tap, long-tap and throttled
 * single-pointer-scroll recognizers over the grid area and subscribes a handler to each event.
 * Dispose removes those handlers, cancels the private token and releases the recognizers. Handlers
 * read the selected domain object from the panel's chart context and hit-test it through the tap
 * service. They switch the chart mode between DragOrZoom and DragTrades and post item work to the
 * main thread dispatcher under one shared cancellation token. A touch down that hits a draggable
 * part sets DragTrades, later scroll events move the selected item, and touch up returns the mode
 * to DragOrZoom.
 */
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Geometry;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Trades;

public sealed class ChartPriceScrollableCollectionController : IChartPriceScrollableCollectionController

{
    private readonly IChartPriceScrollableViewModelTapService _chartPriceScrollableViewModelTapService;
    private readonly IViewWithSize _gridArea;
    private readonly ILongTapGestureRecognizer _longTapGestureRecognizer;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IPanelContext _panelContext;
    /// <summary>
    /// Created once in the constructor. Its PublicToken goes with every dispatched call, and
    /// Dispose cancels it.
    /// </summary>
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private readonly ISinglePointerScrollGestureRecognizer _singlePointerScrollGestureRecognizer;
    private readonly ISingleTapGestureRecognizer _singleTapGestureRecognizer;
    private readonly ITouchGestureRecognizer _touchGestureRecognizer;
    private readonly IUIThreadChartPriceScrollableCollectionViewModel _uiThreadChartPriceScrollableCollectionViewModel;
    /// <summary>
    /// Set by the first accepted scroll and cleared on touch up or cancel. While it is set,
    /// OnSingleTap ignores taps, so the end of a drag is not read as a selection tap.
    /// </summary>
    private bool _isDragging;

    public ChartPriceScrollableCollectionController(
        IPanelContext panelContext,
        IUIThreadChartPriceScrollableCollectionViewModel uiThreadChartPriceScrollableCollectionViewModel,
        ITouchGestureRecognizerFactory touchGestureRecognizer,
        ISingleTapGestureRecognizerFactory singleTapGestureRecognizer,
        ILongTapGestureRecognizerFactory longTapGestureRecognizer,
        ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizer,
        IMainThreadDispatcher mainThreadDispatcher,
        Func<IPanelContext, IChartPriceScrollableViewModelTapService> chartPriceScrollableViewModelTapService,
        IViewWithSize gridArea,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _uiThreadChartPriceScrollableCollectionViewModel = uiThreadChartPriceScrollableCollectionViewModel;
        _panelContext = panelContext;
        _gridArea = gridArea;
        _mainThreadDispatcher = mainThreadDispatcher;
        _touchGestureRecognizer = touchGestureRecognizer.Create(_gridArea);
        _singleTapGestureRecognizer = singleTapGestureRecognizer.Create(_gridArea);
        _longTapGestureRecognizer = longTapGestureRecognizer.Create(_gridArea);
        // All four recognizers watch the same grid area. Only the scroll recognizer is built with
        // the throttling factory method.
        _singlePointerScrollGestureRecognizer = singlePointerScrollGestureRecognizer.CreateWithThrottling(_gridArea);
        _chartPriceScrollableViewModelTapService = chartPriceScrollableViewModelTapService(_panelContext);
        _panelContext.ChartContext.Mode.Invalidated += OnChartContextModeChanged;
        _touchGestureRecognizer.TouchDown += OnTouchDown;
        _touchGestureRecognizer.TouchUp += OnTouchUpOrCancelled;
        _touchGestureRecognizer.TouchCancelled += OnTouchUpOrCancelled;
        _singleTapGestureRecognizer.SingleTap += OnSingleTap;
        _longTapGestureRecognizer.LongTap += OnLongTap;
        _singlePointerScrollGestureRecognizer.Scroll += OnScroll;
        _singlePointerScrollGestureRecognizer.ExtraPointerDetected += OnExtraPointerDetected;
        _privateCancellationToken = privateCancellationTokenFactory.Create();
    }

    /// <summary>
    /// A long tap is forwarded only when it lands on the details area of the item that is already
    /// selected. The selection is then cleared whenever deselection is allowed, whether or not
    /// anything was hit.
    /// </summary>
    private void OnLongTap(PixelCoordinates pixelCoordinates)
    {
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady ||
            _uiThreadChartPriceScrollableCollectionViewModel.MainThreadViewModel == null)
            return;
        if (!IsAllowedMode())
            return;
        var collection = _uiThreadChartPriceScrollableCollectionViewModel.MainThreadViewModel.Items;
        // If several items overlap at the point, the earliest one in the collection wins.
        var tappedViewModel = collection.FirstOrDefault(vm =>
            _chartPriceScrollableViewModelTapService.GetTap(pixelCoordinates, vm) ==
            PriceScrollableViewModelTap.TappedOnDetails);
        var selectedViewModel = GetSelectedViewModel();

        if (tappedViewModel != null && tappedViewModel.Equals(selectedViewModel))
            _mainThreadDispatcher.ExecuteAsync(
                () => { tappedViewModel.HandleLongTap(); },
                "ChartPriceScrollableCollectionController.HandleLongTap", cancellation: _privateCancellationToken.PublicToken);

        // This step runs outside the if. A long tap on empty space or on an unselected item still
        // clears the selection when AllowDeselectionContext is true.
        var selectedContext = _panelContext.ChartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext;
        if (_panelContext.ChartContext.ThreadSafeChartContext.AllowDeselectionContext.UiThreadValue)
            selectedContext.SetValue(null);
    }

    /// <summary>
    /// When the mode changes to anything other than DragOrZoom or DragTrades, the selection is
    /// dropped so no item stays selected in a mode that ignores gestures.
    /// </summary>
    private void OnChartContextModeChanged()
    {
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return;
        if (!IsAllowedMode()) _panelContext.ChartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext.SetValue(null);
    }

    private void OnSingleTap(PixelCoordinates pixelCoordinates)
    {
        if (_isDragging)
            return;
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return;
        if (!IsAllowedMode())
            return;
        var selectedContext = _panelContext.ChartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext;
        // This collects every item hit by the tap (any result except Undefined), in collection
        // order, as candidates for cycling.
        var objects = _uiThreadChartPriceScrollableCollectionViewModel.MainThreadViewModel.NotNull().Items
            .Where(model => _chartPriceScrollableViewModelTapService.GetTap(pixelCoordinates, model) != PriceScrollableViewModelTap.Undefined)
            .ToArray();
        var selectedViewModel =
            GetNextSelectedViewModel(objects, selectedContext.UiThreadValue);
        // A hit selects the item and also switches the chart to DragTrades.
        if (selectedViewModel != null)
        {
            _panelContext.ChartContext.Mode.SetValue(ChartMode.DragTrades);
            selectedContext.SetValue(selectedViewModel.DomainObjectWithId);
            return;
        }

        // Reached only when no item was hit, so tapping empty chart space deselects if allowed.
        if (_panelContext.ChartContext.ThreadSafeChartContext.AllowDeselectionContext.UiThreadValue)
            selectedContext.SetValue(null);
    }

    /// <summary>
    /// Cycles through overlapping items. With hits [A, B, C] and B selected, SkipWhile stops at B,
    /// Skip(1) yields C. With C selected, nothing follows, so the result falls back to A. If the
    /// current item is null or not among the hits, SkipWhile skips everything and A is chosen. An
    /// empty array gives null. Matching uses reference equality on the stored domain object.
    /// </summary>
    private static IChartPriceScrollableViewModel? GetNextSelectedViewModel(
        IChartPriceScrollableViewModel[] allTappedViewModels, IDomainObjectWithId currentlySelectedItem)
    {
        return allTappedViewModels.SkipWhile(item => item.DomainObjectWithId != currentlySelectedItem)
                   .Skip(1)
                   .FirstOrDefault()
               ?? allTappedViewModels.FirstOrDefault();
    }

    /// <summary>
    /// Gestures are handled only in these two modes; any other mode makes every handler except
    /// OnExtraPointerDetected return early.
    /// </summary>
    private bool IsAllowedMode()
    {
        return _panelContext.ChartContext.Mode.Value
            is ChartMode.DragOrZoom
            or ChartMode.DragTrades;
    }

    /// <summary>
    /// Decides what the coming scroll does. A press on a protection of the selected item, or on the
    /// details of a selected order or price alert, enters DragTrades and forwards TouchDown. Any
    /// other press leaves or restores DragOrZoom so the scroll pans the chart. A press on the
    /// details of any other item type is not a drag start.
    /// </summary>
    private void OnTouchDown(PixelCoordinates pixelCoordinates)
    {
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return;
        if (!IsAllowedMode())
            return;
        var selectedViewModel = GetSelectedViewModel();
        if (selectedViewModel == null)
            return;
        var tap = _chartPriceScrollableViewModelTapService.GetTap(pixelCoordinates, selectedViewModel);
        var tappedOnTradeProtection = tap is PriceScrollableViewModelTap.TappedOnStopLossProtection
            or PriceScrollableViewModelTap.TappedOnLanmeTorProtection;
        var tappedOnOrder = tap == PriceScrollableViewModelTap.TappedOnDetails &&
                     selectedViewModel.DomainObjectWithId is Domain.Trading.Orders.IOrder;
        var tappedOnPriceAlert = tap == PriceScrollableViewModelTap.TappedOnDetails &&
                     selectedViewModel.DomainObjectWithId is IPriceAlert;
        if (tappedOnTradeProtection || tappedOnOrder || tappedOnPriceAlert)
        {
            _panelContext.ChartContext.Mode.SetValue(ChartMode.DragTrades);
            _mainThreadDispatcher.ExecuteAsync(
                () => { selectedViewModel.TouchDown(tap); },
                "ChartPriceScrollableCollectionController.TouchDown", cancellation: _privateCancellationToken.PublicToken);

            return;
        }

        SetDragOrZoomChartModeAfterDragPositionProtections();
    }


    private void SetDragOrZoomChartModeAfterDragPositionProtections()
    {
        // If user had dragging any trade then chart mode was set to ChartMode.DragTrades 
        // and we need to set chart mode back to ChartMode.DragOrZoom.
        // If user just dragging whole chart, the chart mode value will remain the same. 
        if (_panelContext.ChartContext.Mode.Value == ChartMode.DragTrades)
            _panelContext.ChartContext.Mode.SetValue(ChartMode.DragOrZoom);
    }

    /// <summary>
    /// Acts only in DragTrades, so only after a touch down or tap put the chart in that mode. The
    /// pixel Y is clamped to the grid and converted to a price, which is posted at Render priority.
    /// </summary>
    private void OnScroll(PixelCoordinates pixelCoordinates, PixelDelta a)
    {
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return;
        if (_panelContext.ChartContext.Mode.Value != ChartMode.DragTrades)
            return;
        var selectedViewModel = GetSelectedViewModel();
        if (selectedViewModel == null)
            return;
        _isDragging = true;
        var yPixelInScopeOfGridArea = GetYPixelInScopeOfGridArea(pixelCoordinates);
        var price = _panelContext.YTransformation.GetPriceByPixel(yPixelInScopeOfGridArea);
        _mainThreadDispatcher.ExecuteAsync(
            () => { selectedViewModel.Scroll(price); },
            "ChartPriceScrollableCollectionController.Scroll", DispatcherPriority.Render, _privateCancellationToken.PublicToken);
    }

    /// <summary>
    /// This handler checks neither readiness nor mode. It only asks the selected item to cancel its
    /// scroll and leaves _isDragging and the chart mode as they are.
    /// </summary>
    private void OnExtraPointerDetected()
    {
        var selectedViewModel = GetSelectedViewModel();
        if (selectedViewModel == null)
            return;
        _mainThreadDispatcher.ExecuteAsync(
            () => { selectedViewModel.CancelScroll(); },
            "ChartPriceScrollableCollectionController.CancelScroll", DispatcherPriority.Render, _privateCancellationToken.PublicToken);
    }


    /// <summary>
    /// The item is matched by both Id and runtime type, so objects of different kinds that share an
    /// Id stay apart. SingleOrDefault throws if more than one item matches, and gives null when
    /// none does, nothing is selected, or the collection is not ready.
    /// </summary>
    private IChartPriceScrollableViewModel? GetSelectedViewModel()
    {
        var selectedItem = _panelContext.ChartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext
            .UiThreadValue;
        if (selectedItem == null || !_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return null;
        return _uiThreadChartPriceScrollableCollectionViewModel.MainThreadViewModel.NotNull().Items
            .SingleOrDefault(vm => vm.DomainObjectWithId.Id == selectedItem.Id
                                   && vm.DomainObjectWithId.GetType() == selectedItem.GetType());
    }

    /// <summary>
    /// _isDragging is cleared before the readiness check so it never stays set. TouchUp goes to
    /// every item, not only the selected one.
    /// </summary>
    private void OnTouchUpOrCancelled(PixelCoordinates args)
    {
        _isDragging = false;
        if (!_uiThreadChartPriceScrollableCollectionViewModel.IsReady)
            return;
        SetDragOrZoomChartModeAfterDragPositionProtections();
        ForEachItem(viewModel => _mainThreadDispatcher.ExecuteAsync(
            viewModel.TouchUp, "ChartPriceScrollableCollectionController.TouchUp", cancellation: _privateCancellationToken.PublicToken));
    }

    /// <summary>
    /// Clamps Y to the range 0 to the grid height. With a height of 400, a Y of -15 becomes 0 and a
    /// Y of 450 becomes 400, so a drag past the edge pins to the edge price.
    /// </summary>
    private double GetYPixelInScopeOfGridArea(PixelCoordinates pixelCoordinates)
    {
        return Math.Min(Math.Max(pixelCoordinates.Y, 0), _gridArea.Height);
    }

    private void ForEachItem(Action<IChartPriceScrollableViewModel> action)
    {
        _uiThreadChartPriceScrollableCollectionViewModel.MainThreadViewModel.NotNull().Items.ForEach(action);
    }

    /// <summary>
    /// Handlers are removed before the token is cancelled, so no new work is queued with a
    /// cancelled token. The recognizers are released last.
    /// </summary>
    public void Dispose()
    {
        _panelContext.ChartContext.Mode.Invalidated -= OnChartContextModeChanged;
        _touchGestureRecognizer.TouchDown -= OnTouchDown;
        _touchGestureRecognizer.TouchUp -= OnTouchUpOrCancelled;
        _touchGestureRecognizer.TouchCancelled -= OnTouchUpOrCancelled;
        _singleTapGestureRecognizer.SingleTap -= OnSingleTap;
        _longTapGestureRecognizer.LongTap -= OnLongTap;
        _singlePointerScrollGestureRecognizer.Scroll -= OnScroll;
        _singlePointerScrollGestureRecognizer.ExtraPointerDetected -= OnExtraPointerDetected;
        _privateCancellationToken.Cancel();
        _touchGestureRecognizer.Release();
        _singleTapGestureRecognizer.Release();
        _longTapGestureRecognizer.Release();
        _singlePointerScrollGestureRecognizer.Release();
    }
}
