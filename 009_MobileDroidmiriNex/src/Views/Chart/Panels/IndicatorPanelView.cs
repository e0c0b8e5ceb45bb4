/*
 * Hosts an indicator chart panel: after its layout is inflated, it binds the Y axis, the crosshair
 * tool view, the grid area and the separator and handle colours to an indicator panel view model,
 * and attaches gesture and drawing controllers once the grid area reports that its layout is
 * inflated. CreateControllersIfPossible subscribes to LayoutInflated and builds the controllers
 * there only if the cancellation token captured at subscription time is still the current one.
 * DisposeControllersIfNeeded cancels and clears that token and disposes each controller, so a late
 * inflation callback for a previous view model returns without creating anything. While the view
 * model reports loading, touches are swallowed before they reach any child.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.AutoScale;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Crosshair;
using Mobile.Droid.miriNex.Views.Chart.Panels.Resizing;
using Mobile.Droid.miriNex.Views.Chart.Scroll;
using Mobile.Droid.miriNex.Views.Chart.Zoom;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Indicators;
using IPanelViewModel = Mobile.ViewModels.Chart.Panels.IPanelViewModel;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

[Register("ctrader.IndicatorPanelView")]
public class IndicatorPanelView : ChartViewWithInnerControllers<IndicatorPanelView, IIndicatorPanelViewModel>
{
	private AutoScaleController _autoScaleController;
	private ICrosshairPanelController _crosshairPanelController;
	private IDrawingsController _drawingsController;
	private PanelResizeWithDragGestureController _panelResizingGestureRecognizerHandler;
	private PanelZoomController _panelZoomController;
	/// <summary>
	/// Marks the current round of controller creation; OnLayoutInflated compares its captured copy
	/// with this field by reference to decide whether it still applies.
	/// </summary>
	private IPrivateCancellationToken _privateCancellationToken;
	private ScaleToFitOnDoubleTapController _scaleToFitOnDoubleTapController;
	private ScrollController _scrollController;
	private ZoomController _zoomController;

	public IndicatorPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override InflatePriority InflatePriority => InflatePriority.Lazy;

	protected override int LayoutId => Resource.Layout.view_indicator_panel;

	/// <summary>
	/// Each access does a fresh FindViewById lookup rather than caching the child view.
	/// </summary>
	private IndicatorPanelGridArea IndicatorPanelGridArea => FindViewById<IndicatorPanelGridArea>(Resource.Id.gridArea);

	/// <summary>
	/// The panel zoom and resize controllers read this through a lambda, so they always see the
	/// latest bound colour rather than the value at the time they were created.
	/// </summary>
	public Core.Tools.System.Argb SeparatorViewColor { get; set; }

	private YAxis YAxis => FindViewById<YAxis>(Resource.Id.yAxis);

	private View YAxisSeparator => FindViewById<View>(Resource.Id.yAxisSeparator);

	private CrosshairToolPanelView CrosshairToolPanelView =>
		FindViewById<CrosshairToolPanelView>(Resource.Id.crosshairToolView);

	private View SeparatorView => FindViewById<View>(Resource.Id.separatorView);

	private View ResizeHandle => FindViewById<View>(Resource.Id.resizeHandle);

	private View ResizeArea => FindViewById<View>(Resource.Id.resizeArea);

	private View SeparatorResizeArea => FindViewById<View>(Resource.Id.separatorResizeArea);

	public bool IsDataLoading { get; set; }

	public override bool DispatchTouchEvent(MotionEvent e)
	{
		// Returning true reports the event as handled without dispatching it, so scrolling,
		// zooming, drawing and resizing gestures are ignored while data loads.
		if (IsDataLoading)
		{
			return true;
		}

		return base.DispatchTouchEvent(e);
	}

	private static ScrollController CreateScrollController(IGridArea mainPanelGridArea,
		IPanelViewModel panelViewModel)
	{
		return new ScrollController(mainPanelGridArea, panelViewModel, DroidInfrastructureServices.Choreographer);
	}

	protected override void ApplyStyles()
	{
		base.ApplyStyles();

		CrosshairToolPanelView.ShowDateTimeLabel = false;

		ResizeHandle.OutlineProvider = new RoundedCornersOutlineProvider(3);
		// Clipping to the outline is what makes the rounded corners apply to the handle's
		// background.
		ResizeHandle.ClipToOutline = true;
	}

	protected override void CreateBindings(BindingDescriptionSet<IndicatorPanelView, IIndicatorPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The Y axis separator stroke and its label colour are both driven by AxisLabelForeground,
		// and the axis width is written straight into the existing layout parameters.
		bindingSet
			// Y Axis
			.BindOneWay(YAxis, (v, value) => v.ScalePrecision = value,
				vm => vm.ScalePrecision)
			.BindOneWayNullifyOnDispose(YAxis, (v, value) => v.PanelViewModel = value,
				vm => vm)
			.BindOneWay(YAxis, (v, value) => v.SeparatorStroke = value.ToAndroidColor(),
				vm => vm.ColorsViewModel.Configuration.AxisLabelForeground)
			.BindOneWay(YAxis, (v, value) => v.LabelForeground = value.ToAndroidColor(),
				vm => vm.ColorsViewModel.Configuration.AxisLabelForeground)
			.BindOneWay(YAxis, (v, value) => v.LayoutParameters!.Width = value,
				vm => vm.ChartContextViewModel.YAxisWidth)

			.BindDataContext(CrosshairToolPanelView, vm => vm.CrosshairToolPanelViewModel)
			.BindDataContext(IndicatorPanelGridArea, vm => vm)
			.BindBackgroundToArgb(this, vm => vm.ColorsViewModel.Configuration.Background)

			.BindBackgroundToArgb(SeparatorView, vm => vm.ColorsViewModel.Configuration.ToolsPanelBackground)
			.BindOneWay(this, (view, value) => view.SeparatorViewColor = value,
				vm => vm.ColorsViewModel.Configuration.ToolsPanelBackground)
			.BindBackgroundToArgb(ResizeHandle, vm => vm.ColorsViewModel.Configuration.ConnectionStatusPanelBackgroundArgb)
			.BindBackgroundToArgb(YAxisSeparator, vm => vm.ColorsViewModel.Configuration.AxisSeparator);

		// Keeps IsDataLoading in step with the loading status, which is what DispatchTouchEvent
		// checks.
		bindingSet.BindProperty(this, v => v.IsDataLoading, vm => vm.LoadingStatusViewModel.IsLoading);
	}

	private static AutoScaleController CreateAutoScaleController(IPanelViewModel panelViewModel)
	{
		return new AutoScaleController(panelViewModel);
	}

	private static ZoomController CreateZoomController(View gridArea, IPanelViewModel panelViewModel)
	{
		return new ZoomController(gridArea, panelViewModel, Mobile.Infrastructure.CommonInfrastructureServices.ZoomService);
	}

	private static ScaleToFitOnDoubleTapController CreateScaleToFitOnDoubleTapController(IPanelViewModel panelViewModel,
		YAxis yAxis)
	{
		return new ScaleToFitOnDoubleTapController(panelViewModel, yAxis);
	}

	public override BindMode Prebind(IIndicatorPanelViewModel viewModel)
	{
		base.Prebind(viewModel);
		// The base prebind still runs; only the returned mode is fixed, so this view is always
		// reported as non-recyclable.
		return BindMode.NonRecyclableView;
	}

	protected override void CreateControllersIfPossible(IIndicatorPanelViewModel newViewModel)
	{
		// With no view model, no token is created and no handler is subscribed.
		if (newViewModel is null)
		{
			return;
		}

		_privateCancellationToken = new PrivateCancellationToken();
		// The local copy is what the handler later compares against the field; if the field has
		// been cancelled and cleared or replaced, the two no longer match.
		var cancellationToken = _privateCancellationToken;

		var panelContext = newViewModel.PanelContext;

		void OnLayoutInflated()
		{
			// Unsubscribing first means each subscription runs this body at most once, even if the
			// grid area inflates again.
			IndicatorPanelGridArea.LayoutInflated -= OnLayoutInflated;

			// A token that was cancelled or replaced means this view model is no longer current.
			if (!ReferenceEquals(cancellationToken, _privateCancellationToken))
			{
				return;
			}

			// All controllers share the same view model and grid area; the crosshair and drawings
			// controllers come from shared factories, and drawings are limited by
			// OnlyVerticalLineFilter.
			_scrollController = CreateScrollController(IndicatorPanelGridArea, newViewModel);
			_autoScaleController = CreateAutoScaleController(newViewModel);
			_scaleToFitOnDoubleTapController = CreateScaleToFitOnDoubleTapController(newViewModel, YAxis);

			_crosshairPanelController = Mobile.Infrastructure.CommonInfrastructureServices.CrosshairPanelControllerFactory.Create(
				false, panelContext, newViewModel.CrosshairToolPanelViewModel, IndicatorPanelGridArea);

			_zoomController = CreateZoomController(IndicatorPanelGridArea, newViewModel);

			_drawingsController = Mobile.Infrastructure.CommonInfrastructureServices.DrawingsControllerFactory.Create(IndicatorPanelGridArea.DrawingsView,
				IndicatorPanelGridArea, newViewModel.PanelContext, OnlyVerticalLineFilter.Instance);

			// Both separator controllers work on the same separator view and colour getter; the
			// resize controller also needs the two resize touch areas.
			_panelZoomController = new PanelZoomController(this, SeparatorView.NotNull(), () => SeparatorViewColor,
				YAxis, newViewModel);
			_panelResizingGestureRecognizerHandler = new PanelResizeWithDragGestureController(this,
				SeparatorView.NotNull(), () => SeparatorViewColor, newViewModel, SeparatorResizeArea.NotNull(),
				ResizeArea.NotNull());
		}

		// If LayoutInflated never fires after this point, no controllers are created for this view
		// model.
		IndicatorPanelGridArea.LayoutInflated += OnLayoutInflated;
	}

	protected override void DisposeControllersIfNeeded()
	{
		// Clearing the token first makes any still-subscribed OnLayoutInflated from this round see
		// a mismatch and return.
		_privateCancellationToken?.Cancel();
		_privateCancellationToken = null;

		// Null-conditional disposal makes this harmless when inflation never happened or when
		// called twice; each field is nulled so a stale controller is not disposed again.
		_scrollController?.Dispose();
		_scrollController = null;

		_scaleToFitOnDoubleTapController?.Dispose();
		_scaleToFitOnDoubleTapController = null;

		_crosshairPanelController?.Dispose();
		_crosshairPanelController = null;

		_autoScaleController?.Dispose();
		_autoScaleController = null;

		_zoomController?.Dispose();
		_zoomController = null;

		_drawingsController?.Dispose();
		_drawingsController = null;

		_panelZoomController?.Dispose();
		_panelZoomController = null;

		_panelResizingGestureRecognizerHandler?.Dispose();
		_panelResizingGestureRecognizerHandler = null;
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}
}
