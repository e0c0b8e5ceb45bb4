/*
 * Full-screen test screen with a five-row horizontal grid of all flags and a set of controls bound
 * to the view model's Min, Max, Value and Digits. The slider, text views and numeric controls
 * share these properties, so editing one control updates the others through the view model. Views
 * are configured in OnLayoutCreated, while CreateBindings only wires data.
 */
#nullable enable

using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.Flags;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.TestInstrumentation.AllFlags;

public class ReproduceIssuesView : BaseFullScreenFragment<ReproduceIssuesViewModel>
{
	protected override int LayoutId => Resource.Layout.reproduceIssuesView;

	/// <summary>
	/// These properties call FindViewById on every access rather than caching the view.
	/// </summary>
	private RecyclerView RecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerView);

	private MoneySliderWithMinValue Slider => FindViewById<MoneySliderWithMinValue>(Resource.Id.slider);

	private TextView ValueTextView => FindViewById<TextView>(Resource.Id.valueTextView);

	private TextView MinTextView => FindViewById<TextView>(Resource.Id.minTextView);

	private TextView MaxTextView => FindViewById<TextView>(Resource.Id.maxTextView);

	private TextView DigitsTextView => FindViewById<TextView>(Resource.Id.digitsTextView);

	private MaterialNumericControl ValueMaterialNumericControl => FindViewById<MaterialNumericControl>(Resource.Id.valueMaterialNumericControl);

	private MaterialNumericControl MaxValueMaterialNumericControl => FindViewById<MaterialNumericControl>(Resource.Id.maxValueMaterialNumericControl);

	private MaterialIncrementableNumericControl DigitsControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.digitsControl);

	protected override void OnLayoutCreated()
	{
		base.OnLayoutCreated();

		// In horizontal orientation, the span count of 5 is the number of rows, and items fill
		// column by column.
		RecyclerView.SetLayoutManager(new GridLayoutManager(Context, 5, LinearLayoutManager.Horizontal, false));
		RecyclerView.SetAdapter(new AllFlagsAdapter());

		// Limits the digits control to 0 through 8.
		DigitsControl.MinValue = 0;
		DigitsControl.MaxValue = 8;
		DigitsControl.Hint = "Digits";

		ValueMaterialNumericControl.Hint = "Value";
		MaxValueMaterialNumericControl.Hint = "Max value";
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ReproduceIssuesViewModel>, ReproduceIssuesViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		// The slider's bounds follow the view model one way, and only its Value writes back.
		// Currency digits reach the slider through a setter call rather than a property binding.
		// IntToDecimalConverter sits between the digits control's value and Digits. The value
		// control and digits control use the default binding mode. Max is set to two-way, so
		// editing it in its numeric field moves the slider's upper bound.
		bindingSet.BindProperty(Slider, v => v.MinValue, vm => vm.Min, BindingMode.OneWay)
			.BindProperty(Slider, v => v.MaxValue, vm => vm.Max, BindingMode.OneWay)
			.BindProperty(Slider, v => v.Value, vm => vm.Value, BindingMode.TwoWay)
			.BindOneWay(Slider, (v, value) => v.SetCurrencyDigits(value), vm => vm.Digits)
			.BindOneWay(ValueTextView, (v, value) => v.Text = value.ToString(), vm => vm.Value)
			.BindOneWay(MaxTextView, (v, value) => v.Text = value.ToString(), vm => vm.Max)
			.BindOneWay(MinTextView, (v, value) => v.Text = value.ToString(), vm => vm.Min)
			.BindOneWay(DigitsTextView, (v, value) => v.Text = value.ToString(), vm => vm.Digits)

			.BindProperty(DigitsControl, v => v.Value, vm => vm.Digits, IntToDecimalConverter.Instance)
			.BindProperty(ValueMaterialNumericControl, v => v.Value, vm => vm.Value)
			.BindProperty(ValueMaterialNumericControl, v => v.MaxDigitsAfterDot, vm => vm.Digits, BindingMode.OneWay)
			.BindProperty(MaxValueMaterialNumericControl, v => v.Value, vm => vm.Max, BindingMode.TwoWay);
	}
}
