using System.Globalization;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Chart.Drawings.Settings;
using Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// The selected drawing's details sheet: each of its entries (its entry view: an icon, a colour, a toggle, a label or the
/// text size), then its parameters as the view model gives them; a price is a field that moves the drawing when a valid
/// price is typed (an invalid one shows the field's error) and follows the drawing when it is dragged, a date shows its
/// value; the other rows (a header, a switch, a colour...) are the drawing settings' row views; a tap on the levels row opens the
/// drawing's levels page.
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

	private static readonly DrawingItemTemplateSelector RowTemplates = new(null);

	// A row view's holder lives as long as its view.
	private static readonly ConditionalWeakTable<View, RecyclerViewHolder> RowHolders = new();

	protected override void AddItemView(LinearLayout container, IDrawingParametersSheetParameterViewModel entry)
	{
		container.AddView(EntryView(container.Context, entry));
		AddParameterViews(container, entry);
	}

	private static View EntryView(Context context, IDrawingParametersSheetParameterViewModel entry) => entry switch
	{
		IDrawingParametersSheetTextParameterViewModel text => new DrawingParametersSheetTextParameterView(context) { DataContext = text },
		IDrawingParametersSheetTextSizeParameterViewModel size => new DrawingParametersSheetTextSizeParameterView(context) { DataContext = size },
		IDrawingParametersSheetToggleParameterViewModel toggle => new DrawingParametersSheetToggleParameterView(context) { DataContext = toggle },
		IDrawingParametersSheetColorParameterViewModel color => new DrawingParametersSheetColorParameterView(context) { DataContext = color },
		IDrawingParametersSheetOriginalTintParameterViewModel tint => new DrawingParametersSheetOriginalTintParameterView(context) { DataContext = tint },
		_ => new DrawingParametersSheetParameterView(context) { DataContext = entry }
	};

	/// <summary>
	/// The rows of one entry's parameters; the coordinates sheet shows its entries with them too.
	/// </summary>
	internal static void AddParameterViews(LinearLayout container, IDrawingParametersSheetParameterViewModel entry)
	{
		var context = container.Context;
		foreach (var parameter in entry.ContainedParameters)
		{
			container.AddView(parameter switch
			{
				PriceParameterViewModel price => PriceField(context, price),
				DateTimeParameterViewModel date => new TextView(context) { Text = $"{date.Name} {date.Value:yyyy-MM-dd HH:mm}" },
				IHeaderDrawingParameterViewModel or SwitchBooleanParameterViewModel or IColorAndOpacityRowParameterViewModel or DrawingNumberParameterViewModel<int>
					or ISliderOpacityParameterViewModel or ITextParameterViewModel or MagnetTypeSelectorParameterViewModel => RowView(container, parameter),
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

	/// <summary>
	/// The drawing settings' row view of the parameter (header, switch, colour and opacity, number, opacity, text, magnet).
	/// </summary>
	private static View RowView(LinearLayout container, IParameterViewModel parameter)
	{
		var viewType = RowTemplates.GetItemViewType(parameter);
		var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(container.Context)), null);
		var view = bindingContext.BindingInflate(RowTemplates.GetItemLayoutId(viewType), container, false);
		var holder = RowTemplates.GetViewHolderCreator(viewType)(view, bindingContext);
		holder.DataContext = parameter;
		holder.OnAttachedToWindow();
		RowHolders.Add(view, holder);
		return view;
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
