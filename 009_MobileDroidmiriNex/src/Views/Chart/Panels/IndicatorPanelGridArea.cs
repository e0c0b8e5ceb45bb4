/*
 * Hosts the layered views of an indicator chart panel: indicator lines, panel titles, vertical and
 * horizontal grid lines, period separators, drawings and a summary view, all inflated from one
 * layout and bound to an indicator panel view model. Child views are looked up by id on first use
 * and cached. When a view model arrives, a size controller is built from its horizontal and
 * vertical size providers, and it is disposed when controllers are torn down. Size changes resize
 * the edge effect before subscribers are told, and the edge effect is painted over the panel's own
 * drawing.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Chart.Grid;
using Mobile.Droid.miriNex.Views.Chart.Indicators.Panels;
using Mobile.Droid.miriNex.Views.Chart.Title;
using Mobile.Droid.miriNex.Views.Chart.XElements;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// Exposes the class to Java under this name so layouts can refer to it.
/// </summary>
[Register("ctrader.IndicatorPanelGridArea")]
public class IndicatorPanelGridArea : ChartViewWithInnerControllers<IndicatorPanelGridArea, IIndicatorPanelViewModel>,
						     IGridArea
{
	/// <summary>
	/// Child views, filled lazily by the lookup properties at the bottom of the class.
	/// </summary>
	private IndicatorLinesView _indicatorLinesView;
	private PanelTitleListView _panelTitleListView;
	private VerticalGridLines _verticalGridLines;
	private HorizontalGridLines _horizontalGridLines;
	private PeriodSeparators _periodSeparators;
	private SizeController _sizeController;
	private DrawingsView _drawingsView;

	/// <summary>
	/// Width and Height are still zero before layout, so the edge effect gets its real size later
	/// in OnSizeChanged.
	/// </summary>
	public IndicatorPanelGridArea(Context context, IAttributeSet attrs) : base(context, attrs)
	{
		EdgeEffect = new ChartEdgeEffect(context);
		EdgeEffect.SetSize(Width, Height);
	}

	protected override int LayoutId => Resource.Layout.indicator_panel_view;
	public ChartEdgeEffect EdgeEffect { get; }
	public event Action SizeChanged;

	public override bool OnInterceptTouchEvent(MotionEvent ev)
	{
		return base.OnInterceptTouchEvent(ev);
	}

	/// <summary>
	/// The edge effect is resized before SizeChanged fires, so handlers already see it at the new
	/// size.
	/// </summary>
	protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
	{
		base.OnSizeChanged(width, height, oldWidth, oldHeight);

		EdgeEffect.SetSize(width, height);
		SizeChanged?.Invoke();
	}

	/// <summary>
	/// Drawn after base.OnDraw so the edge effect sits on top of the panel content.
	/// </summary>
	protected override void OnDraw(Canvas canvas)
	{
		base.OnDraw(canvas);

		EdgeEffect.Draw(canvas);
	}

	/// <summary>
	/// A null view model creates nothing here.
	/// </summary>
	protected override void CreateControllersIfPossible(IIndicatorPanelViewModel newViewModel)
	{
		if (newViewModel != null)
		{
			_sizeController = new SizeController(
				this,
				newViewModel.ViewPortController.HorizontalSizeProvider,
				newViewModel.VerticalSizeProvider);
		}
	}

	/// <summary>
	/// Clearing the field after disposal lets a later view model build a fresh controller and makes
	/// repeated calls harmless.
	/// </summary>
	protected override void DisposeControllersIfNeeded()
	{
		_sizeController?.Dispose();
		_sizeController = null;
	}

	/// <summary>
	/// Each child view gets its data from a different part of the panel view model; several of them
	/// receive the whole view model.
	/// </summary>
	protected override void CreateBindings(BindingDescriptionSet<IndicatorPanelGridArea, IIndicatorPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet.BindOneWayNullifyOnDispose(
			IndicatorLinesView,
			vm => vm.IndicatorLineCollectionViewModel.IndicatorLines,
			(v, value) => v.ItemsSource = value);
		
		bindingSet.BindOneWayNullifyOnDispose(
			PanelTitleListView,
			vm => vm.TitleCollectionViewModel.Titles,
			(v, value) => v.ItemsSource = value);

		BindVerticalGridLines(bindingSet);
		BindHorizontalGridLines(bindingSet);
		BindPeriodSeparators(bindingSet);
		BindDrawingsView(bindingSet);

		// The summary view is looked up again on every access, not cached.
		bindingSet.BindOneWayNullifyOnDispose(SummaryView, vm => vm, (v, value) => v.PanelViewModel = value);
	}
	
	private void BindPeriodSeparators(BindingDescriptionSet<IndicatorPanelGridArea, IIndicatorPanelViewModel> bindingSet)
	{
		bindingSet.BindOneWayNullifyOnDispose(
			PeriodSeparators,
			vm => vm,
			(v, value) => v.PanelViewModel = value);
		
		// Period separators need the chart frame period along with the panel view model.
		bindingSet.BindOneWay(
			PeriodSeparators,
			vm => vm.ChartContextViewModel.ChartFramePeriod,
			(v, value) => v.ChartFramePeriod = value);
		
		bindingSet.BindVisibility(
			PeriodSeparators,
			vm => vm.IsPeriodSeparatorsVisibleViewModel.Value);
		
		bindingSet.BindOneWay(
			PeriodSeparators,
			vm => vm.ColorsViewModel.Configuration.PeriodSeparatorsStroke,
			(v, value) => v.Stroke = value.ToAndroidColor());
	}
	
	private void BindHorizontalGridLines(
		BindingDescriptionSet<IndicatorPanelGridArea, IIndicatorPanelViewModel> bindingSet)
	{
		bindingSet.BindVisibility(
			HorizontalGridLines,
			vm => vm.ChartOptionsViewModel.ShowGrid);

		// Unlike the vertical lines, this uses BindProperty with the target property selector
		// first and the source second.
		bindingSet.BindProperty(
			HorizontalGridLines,
			v => v.PanelViewModel,
			vm => vm);

		bindingSet.BindOneWay(
			HorizontalGridLines,
			vm => vm.ColorsViewModel.Configuration.GridStroke,
			(v, value) => v.StrokeColor = value.ToAndroidColor());
	}
	
	private void BindVerticalGridLines(
		BindingDescriptionSet<IndicatorPanelGridArea, IIndicatorPanelViewModel> bindingSet)
	{
		// Both grid line sets share the same ShowGrid visibility and GridStroke colour, so they
		// always show and hide together.
		bindingSet.BindVisibility(
			VerticalGridLines,
			vm => vm.ChartOptionsViewModel.ShowGrid);

		// Only the vertical lines follow zoom parameters.
		bindingSet.BindOneWay(
			VerticalGridLines,
			vm => vm.ChartContextViewModel.ZoomParameters,
			(v, value) => v.ZoomParameters = value);
		
		bindingSet.BindOneWayNullifyOnDispose(
			VerticalGridLines,
			vm => vm,
			(v, value) => v.PanelViewModel = value);
		
		bindingSet.BindOneWay(
			VerticalGridLines,
			vm => vm.ColorsViewModel.Configuration.GridStroke,
			(v, value) => v.StrokeColor = value.ToAndroidColor());
	}

	private void BindDrawingsView(BindingDescriptionSet<IndicatorPanelGridArea, IIndicatorPanelViewModel> bindingSet)
	{
		bindingSet.BindOneWayNullifyOnDispose(
			DrawingsView,
			vm => vm,
			(v, value) => v.PanelViewModel = value);
		
		bindingSet.BindOneWay(
			DrawingsView,
			vm => vm.ColorsViewModel.Theme,
			(v, value) => v.ChartTheme = value);
	}
	
	/// <summary>
	/// The edge effect is disposed only on an explicit dispose, before the base view releases its
	/// own resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			EdgeEffect.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// If the id is not found, the field stays null and the lookup runs again on the next access.
	/// </summary>
	private HorizontalGridLines HorizontalGridLines => _horizontalGridLines ??= FindViewById<HorizontalGridLines>(Resource.Id.horizontal_grid_lines);
	
	private VerticalGridLines VerticalGridLines => _verticalGridLines ??= FindViewById<VerticalGridLines>(Resource.Id.vertical_grid_lines);
	
	private IndicatorLinesView IndicatorLinesView => _indicatorLinesView ??= FindViewById<IndicatorLinesView>(Resource.Id.indicator_lines_view);
	
	private PeriodSeparators PeriodSeparators => _periodSeparators ??= FindViewById<PeriodSeparators>(Resource.Id.period_separators);
	
	private PanelTitleListView PanelTitleListView => _panelTitleListView ??= FindViewById<PanelTitleListView>(Resource.Id.panel_title_list_view);

	public DrawingsView DrawingsView => _drawingsView ??= FindViewById<DrawingsView>(Resource.Id.drawings_view);

	/// <summary>
	/// No cache field, so each use calls FindViewById.
	/// </summary>
	private PanelSummaryView SummaryView => FindViewById<PanelSummaryView>(Resource.Id.indicatorPanelSummary);
	
	/// <summary>
	/// The explicit interface members forward to the underlying Android View, so grid area
	/// consumers see its context, touch events and size.
	/// </summary>
	Context IGridArea.Context => Context;
	event EventHandler<View.TouchEventArgs> IGridArea.Touch
	{
		add => Touch += value;
		remove => Touch -= value;
	}
	
	int IViewWithSize.Width => Width;
	int IViewWithSize.Height => Height;
}
