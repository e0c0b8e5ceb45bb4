using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral;
using Mobile.Droid.miriNex.Views.Chart.Trades;
using Mobile.Droid.miriNex.Views.Chart.Zoom;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Trades;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// The price panel: the symbol's trend bars in the chosen plot type. While attached with a view
/// model (with the chart symbol's positions and pending orders, and the Trading Central levels of a full-screen chart, over it), its size feeds the panel's view port and pinches on it zoom the chart.
/// The chart's drawings show over the bars, and taps on them place and select drawings (the drawings controller); taps
/// and drags on a position's or order's lines select and move them (the price-scrollable controller). Off a
/// device there are no fingers: a click on the bars is taken as a tap at the panel's centre (a stand-in for the touch);
/// nor does anything lay the screen out there, so a panel left without a size takes the screen's width and half its
/// height.
/// </summary>
[Register("mirinex.MainPanelView")]
public class MainPanelView : ChartViewWithInnerControllers<MainPanelView, IMainPanelViewModel>
{
	private SizeController _sizeController;
	private ZoomController _zoomController;
	private IDrawingsController _drawingsController;
	private IChartPriceScrollableCollectionController _priceScrollableCollectionController;

	public MainPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.view_main_panel;

	private TrendBarsView TrendBarsView => FindViewById<TrendBarsView>(Resource.Id.mainPanelTrendBars);
	private DrawingsView DrawingsView => FindViewById<DrawingsView>(Resource.Id.mainPanelDrawings);
	private PanelSummaryView SummaryView => FindViewById<PanelSummaryView>(Resource.Id.mainPanelSummary);
	private ChartPriceScrollableCollectionView PriceScrollablesView => FindViewById<ChartPriceScrollableCollectionView>(Resource.Id.mainPanelPriceScrollables);
	private ChartTradingCentralTargetLevelCollectionView TradingCentralLevelsView => FindViewById<ChartTradingCentralTargetLevelCollectionView>(Resource.Id.mainPanelTradingCentralLevels);

	protected override void CreateBindings(BindingDescriptionSet<MainPanelView, IMainPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindOneWayNullifyOnDispose(TrendBarsView, (v, value) => v.PanelViewModel = value, vm => vm)
			.BindOneWayNullifyOnDispose(SummaryView, (v, value) => v.PanelViewModel = value, vm => vm)
			.BindOneWayNullifyOnDispose(DrawingsView, (v, value) => v.PanelViewModel = value, vm => vm)
			.BindOneWay(DrawingsView, (v, value) => v.ChartTheme = value, vm => vm.ColorsViewModel.Theme)
			.BindOneWay(PriceScrollablesView, (v, value) => v.ItemsSource = value, vm => vm.ChartPriceScrollables.MainThreadViewModel.Items)
			.BindOneWay(TradingCentralLevelsView, (v, value) => v.ItemsSource = value, vm => vm.TradingCentralTarget.MainThreadTradingCentralViewModel.Levels)
			.BindBackgroundToArgb(this, vm => vm.ColorsViewModel.Configuration.Background);
	}

	protected override void CreateControllersIfPossible(IMainPanelViewModel newViewModel)
	{
		if (newViewModel is null || !IsLayoutInflated)
		{
			return;
		}

		_sizeController = new SizeController(TrendBarsView, newViewModel.ViewPortController.HorizontalSizeProvider,
			newViewModel.VerticalSizeProvider);
		_zoomController = new ZoomController(TrendBarsView, newViewModel, CommonInfrastructureServices.ZoomService);
		_drawingsController = CommonInfrastructureServices.DrawingsControllerFactory.Create(DrawingsView, TrendBarsView,
			newViewModel.PanelContext, AllDrawingsMatchFilter.Instance);
		_priceScrollableCollectionController = CommonInfrastructureServices.ChartPriceScrollableCollectionControllerFactory.Create(
			newViewModel.PanelContext, newViewModel.ChartPriceScrollables, TrendBarsView);
		PriceScrollablesView.GridArea = TrendBarsView;
		TrendBarsView.Click += OnTrendBarsClick;
		Post(LayOutIfNobodyDid);
	}

	private void LayOutIfNobodyDid()
	{
		if (Width > 0 && Height > 0)
		{
			return;
		}

		var metrics = Resources!.DisplayMetrics!;
		Measure(MeasureSpec.MakeMeasureSpec(metrics.WidthPixels, MeasureSpecMode.Exactly),
			MeasureSpec.MakeMeasureSpec(metrics.HeightPixels / 2, MeasureSpecMode.Exactly));
		Layout(0, 0, MeasuredWidth, MeasuredHeight);
	}

	private void OnTrendBarsClick(object sender, EventArgs e)
	{
		var time = SystemClock.UptimeMillis();
		float x = TrendBarsView.Width / 2f, y = TrendBarsView.Height / 2f;
		TrendBarsView.DispatchTouchEvent(MotionEvent.Obtain(time, time, MotionEventActions.Down, x, y, 0));
		TrendBarsView.DispatchTouchEvent(MotionEvent.Obtain(time, time, MotionEventActions.Up, x, y, 0));
	}

	protected override void DisposeControllersIfNeeded()
	{
		_sizeController?.Dispose();
		_sizeController = null;

		_zoomController?.Dispose();
		_zoomController = null;

		_priceScrollableCollectionController?.Dispose();
		_priceScrollableCollectionController = null;

		if (_drawingsController != null)
		{
			TrendBarsView.Click -= OnTrendBarsClick;
			_drawingsController.Dispose();
			_drawingsController = null;
		}
	}
}
