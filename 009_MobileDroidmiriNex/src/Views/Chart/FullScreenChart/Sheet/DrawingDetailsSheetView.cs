using System.Globalization;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The selected drawing's details sheet: the parameters of each of its entries, in order, as the view model gives them;
/// a price is a field that moves the drawing when a valid price is typed (an invalid one shows the field's error) and
/// follows the drawing when it is dragged, a date shows its value and a header its title; a tap on the levels row opens
/// the drawing's levels page.
/// </summary>
[Register("mirinex.DrawingDetailsSheetView")]
public sealed class DrawingDetailsSheetView : ItemsContainerView<DrawingDetailsSheetView, IDrawingDetailsSheetViewModel, IDrawingParametersSheetParameterViewModel>
{
	public DrawingDetailsSheetView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.view_drawing_details_sheet;

	protected override int ContainerId => Resource.Id.drawing_details_sheet_parameters;

	public UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters
	{
		get => (UIThreadCollection<IDrawingParametersSheetParameterViewModel>)ItemsSource;
		set => ItemsSource = value;
	}

	protected override void CreateBindings(BindingDescriptionSet<DrawingDetailsSheetView, IDrawingDetailsSheetViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);
		bindingSet.Bind(this).For(v => v.Parameters).To(vm => vm.Parameters).OneWay();
	}

	protected override void AddItemView(LinearLayout container, IDrawingParametersSheetParameterViewModel entry) =>
		AddParameterViews(container, entry);

	/// <summary>
	/// The rows of one entry's parameters; the coordinates sheet shows its entries with them too.
	/// </summary>
	internal static void AddParameterViews(LinearLayout container, IDrawingParametersSheetParameterViewModel entry)
	{
		var context = container.Context;
		foreach (var parameter in ((IDrawingParametersSheetParameterViewModelBase)entry).ContainedParameters)
		{
			container.AddView(parameter switch
			{
				PriceParameterViewModel price => PriceField(context, price),
				DateTimeParameterViewModel date => new TextView(context) { Text = $"{date.Name} {date.Value:yyyy-MM-dd HH:mm}" },
				INamedParameterViewModel named => new TextView(context) { Text = named.Name },
				IDrawingLevelsParameterViewModel levels => LevelsRow(context, levels),
				_ => new TextView(context)
			});
		}
	}

	private static TextView LevelsRow(Context context, IDrawingLevelsParameterViewModel levels)
	{
		var row = new TextView(context) { Text = MobileStrings.Levels };
		row.Click += (_, _) => levels.ClickCommand.Execute();
		return row;
	}

	private static TextInputLayout PriceField(Context context, PriceParameterViewModel price)
	{
		var layout = new TextInputLayout(context) { Hint = price.Name, Enabled = price.Editable };
		var field = new TextInputEditText(context) { Text = price.Value.ToString(CultureInfo.InvariantCulture) };
		layout.AddView(field);
		field.TextChanged += (_, _) =>
		{
			if (decimal.TryParse(field.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
			{
				price.Value = value;
			}
		};
		price.ErrorsChanged += () => layout.Post(() => layout.Error = price.Errors[nameof(PriceParameterViewModel.Value)]);
		// A drag moves the drawing: the field follows its price (unless it already reads that value).
		price.PropertyChanged += (_, e) => layout.Post(() =>
		{
			if (e.PropertyName == nameof(PriceParameterViewModel.Value)
				&& !(decimal.TryParse(field.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var shown) && shown == price.Value))
			{
				field.Text = price.Value.ToString(CultureInfo.InvariantCulture);
			}
		});
		return layout;
	}
}
