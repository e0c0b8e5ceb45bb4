using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// The tools panel of the drawing selected on the full-screen chart: its settings and coordinates sheets (each button
/// opens its sheet, or closes it when open), duplicating it, removing it and the chart's drawings list.
/// </summary>
[Register("mirinex.ChartDrawingToolsPanelView")]
public sealed class ChartDrawingToolsPanelView : BindableView<ChartDrawingToolsPanelView, IChartDrawingCoordinatesToolsPanelViewModel>
{
	public ChartDrawingToolsPanelView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
	{
	}

	protected override int LayoutId => Resource.Layout.view_chart_drawing_tools_panel;

	protected override void CreateBindings(BindingDescriptionSet<ChartDrawingToolsPanelView, IChartDrawingCoordinatesToolsPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindClick(FindViewById(Resource.Id.drawing_tools_panel_settings)!, vm => vm.SettingsCommand)
			.BindClick(FindViewById(Resource.Id.drawing_tools_panel_coordinates)!, vm => vm.CoordinatesCommand)
			.BindClick(FindViewById(Resource.Id.drawing_tools_panel_duplicate)!, vm => vm.DuplicateCommand)
			.BindClick(FindViewById(Resource.Id.drawing_tools_panel_remove)!, vm => vm.RemoveCommand)
			.BindClick(FindViewById(Resource.Id.drawing_tools_panel_drawings)!, vm => vm.DrawingsCommand);
	}
}
