/*
 * Shows both option pages on one sheet instead of as tabs. A single one-way binding of Pages runs
 * ShowPages each time Pages arrives. ShowPages picks the page 1 and page 2 view models out of the
 * tab list by interface and gives every row view its option's view model as data context.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The full-screen chart's options sheet: the rows of both its pages one below the other (price lines and overlays;
/// grid, magnet, vibration, indicator titles, the chart colours and settings, manual drawing, the tutorial), each row
/// bound to its option.
/// </summary>
[Register("mirinex.ChartOptionsSheetView")]
public sealed class ChartOptionsSheetView : BindableView<ChartOptionsSheetView, IChartOptionsSheetViewModel>
{
	public ChartOptionsSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
	{
	}

	protected override int LayoutId => Resource.Layout.view_chart_options_sheet;

	protected override void CreateBindings(BindingDescriptionSet<ChartOptionsSheetView, IChartOptionsSheetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// The setter lambda receives the sheet and the new Pages; no value flows back to the view
		// model through this binding.
		bindingSet.BindOneWay(this, (view, pages) => view.ShowPages(pages), vm => vm.Pages);
	}

	/// <summary>
	/// Receives null when Pages is null. A null or missing page leaves page1 or page2 null, and the
	/// ?. chains then give every row of that page a null data context. If several tabs share an
	/// interface, only the first is used.
	/// </summary>
	private void ShowPages(IEnumerable<ITabViewModel>? pages)
	{
		var page1 = pages?.OfType<IChartOptionsSheetPage1ViewModel>().FirstOrDefault();
		var page2 = pages?.OfType<IChartOptionsSheetPage2ViewModel>().FirstOrDefault();
		// These eight rows take their view models from page 1.
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_ask)!.DataContext = page1?.Ask;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_bid)!.DataContext = page1?.Bid;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_orders)!.DataContext = page1?.Orders;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_positions)!.DataContext = page1?.Positions;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_price_alerts)!.DataContext = page1?.PriceAlerts;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_targets)!.DataContext = page1?.Targets;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_tick_volume)!.DataContext = page1?.TickVolume;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_period_separators)!.DataContext = page1?.PeriodSeparators;
		// The remaining eight rows read page 2. The magnet, chart colours, chart settings and
		// tutorial rows use their own row classes, so the FindViewById type for each must match
		// the class in the layout.
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_grid)!.DataContext = page2?.Grid;
		FindViewById<ChartMagnetOptionSheetItemView>(Resource.Id.chart_options_sheet_magnet)!.DataContext = page2?.Magnet;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_vibration)!.DataContext = page2?.Vibration;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_indicator_titles)!.DataContext = page2?.IndicatorTitles;
		FindViewById<ChartOptionsSheetChartColorsItemView>(Resource.Id.chart_options_sheet_chart_colors)!.DataContext = page2?.ChartColors;
		FindViewById<ChartOptionsSheetChartSettingsItemView>(Resource.Id.chart_options_sheet_chart_settings)!.DataContext = page2?.ChartSettings;
		FindViewById<ChartOptionsSheetItemView>(Resource.Id.chart_options_sheet_manual_drawing)!.DataContext = page2?.ManualDrawing;
		FindViewById<ChartOptionsSheetTutorialItemView>(Resource.Id.chart_options_sheet_tutorial)!.DataContext = page2?.Tutorial;
	}
}
