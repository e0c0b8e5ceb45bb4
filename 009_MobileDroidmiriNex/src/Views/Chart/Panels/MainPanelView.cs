using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral;
using Mobile.Droid.miriNex.Views.Chart.Zoom;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// The price panel: the symbol's trend bars in the chosen plot type. While attached with a view
/// model (with the Trading Central levels of a full-screen chart over it), its size feeds the panel's view port and pinches on it zoom the chart.
/// </summary>
[Register("mirinex.MainPanelView")]
public class MainPanelView : ChartViewWithInnerControllers<MainPanelView, IMainPanelViewModel>
{
	private SizeController _sizeController;
	private ZoomController _zoomController;

	public MainPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.view_main_panel;

	private TrendBarsView TrendBarsView => FindViewById<TrendBarsView>(Resource.Id.mainPanelTrendBars);
	private PanelSummaryView SummaryView => FindViewById<PanelSummaryView>(Resource.Id.mainPanelSummary);
	private ChartTradingCentralTargetLevelCollectionView TradingCentralLevelsView => FindViewById<ChartTradingCentralTargetLevelCollectionView>(Resource.Id.mainPanelTradingCentralLevels);

	protected override void CreateBindings(BindingDescriptionSet<MainPanelView, IMainPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindOneWayNullifyOnDispose(TrendBarsView, (v, value) => v.PanelViewModel = value, vm => vm)
			.BindOneWayNullifyOnDispose(SummaryView, (v, value) => v.PanelViewModel = value, vm => vm)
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
	}

	protected override void DisposeControllersIfNeeded()
	{
		_sizeController?.Dispose();
		_sizeController = null;

		_zoomController?.Dispose();
		_zoomController = null;
	}
}
