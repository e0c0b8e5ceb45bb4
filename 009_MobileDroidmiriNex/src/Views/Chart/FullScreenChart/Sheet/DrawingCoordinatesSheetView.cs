using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The selected drawing's coordinates sheet: each of its points (the entry's icon name, then its parameters as the
/// details sheet shows them: a price field that moves the point, or its validation error, and its date).
/// </summary>
[Register("mirinex.DrawingCoordinatesSheetView")]
public sealed class DrawingCoordinatesSheetView : ItemsContainerView<DrawingCoordinatesSheetView, IDrawingCoordinatesSheetViewModel, IDrawingParametersSheetParameterViewModel>
{
	public DrawingCoordinatesSheetView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.view_drawing_details_sheet;

	protected override int ContainerId => Resource.Id.drawing_details_sheet_parameters;

	public UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters
	{
		get => (UIThreadCollection<IDrawingParametersSheetParameterViewModel>)ItemsSource;
		set => ItemsSource = value;
	}

	protected override void CreateBindings(BindingDescriptionSet<DrawingCoordinatesSheetView, IDrawingCoordinatesSheetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);
		bindingSet.Bind(this).For(v => v.Parameters).To(vm => vm.Parameters).OneWay();
	}

	protected override void AddItemView(LinearLayout container, IDrawingParametersSheetParameterViewModel entry)
	{
		container.AddView(new TextView(Context) { Text = entry.Icon.ToString() });
		DrawingDetailsSheetView.AddParameterViews(container, entry);
	}
}
