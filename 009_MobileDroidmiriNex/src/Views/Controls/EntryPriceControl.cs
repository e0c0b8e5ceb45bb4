/*
 * A bindable Android view for editing an order's entry price through an IEntryPriceViewModel,
 * inflated from entry_price_view as soon as it is created. Prebind seeds the price step size and
 * the trigger-side dropdown from the view model first. CreateBindings then links the price field
 * (digit limit, validated price, default value), the distance label and the dropdown's items,
 * selection and visibility. The dropdown's visibility is written both by ShowTriggerSide and by
 * the HasTriggerSide binding, so whichever of them writes last decides it.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Converters;
using Mobile.Domain.Trading.Protection;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("mirinex.EntryPriceControl")]
public sealed class EntryPriceControl : BindableView<EntryPriceControl, IEntryPriceViewModel>
{
	public EntryPriceControl(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override InflatePriority InflatePriority => InflatePriority.Immediate;

	private bool _showTriggerSide;

	public bool ShowTriggerSide
	{
		get => _showTriggerSide;
		set
		{
			_showTriggerSide = value;
			UpdateTriggerSideVisibility();
		}
	}

	protected override int LayoutId => Resource.Layout.entry_price_view;

	protected override void OnLayoutReady()
	{
		base.OnLayoutReady();
		// ShowTriggerSide may be set before the layout exists, when the dropdown lookup finds
		// nothing, so the value is applied again once the layout is ready.
		UpdateTriggerSideVisibility();
	}

	private void UpdateTriggerSideVisibility()
	{
		// The lookup returns null until the layout has been inflated, and the stored flag is
		// applied later from OnLayoutReady.
		if (TextInputLayoutDropDown != null)
		{
			TextInputLayoutDropDown.Visibility = ShowTriggerSide.ToViewState();
		}
	}

	/// <summary>
	/// These child lookups run FindViewById on every access and are never cached.
	/// </summary>
	private TextInputLayoutDropDown TextInputLayoutDropDown => FindViewById<TextInputLayoutDropDown>(Resource.Id.trigerValueDropDown);

	private MaterialIncrementableNumericControl PriceNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.priceEditText);

	private TextView DistanceTextView => FindViewById<TextView>(Resource.Id.distance_label_text_view);

	private TextView DistanceValueTextView => FindViewById<TextView>(Resource.Id.distance_value_text_view);

	protected override void CreateBindings(BindingDescriptionSet<EntryPriceControl, IEntryPriceViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// When the view model has no distance value, the label shows "-".
		bindingSet.BindText(DistanceValueTextView, vm => vm.Distance.Value, DecimalToStringConverter.Instance, nullValue: "-");

		// The price field gets its digit limit and its default value, and its price is validated
		// with the pip size as the increment step.
		bindingSet
			.BindProperty(PriceNumericControl, v => v.MaxDigitsAfterDot, vm => vm.DigitsInfoViewModel.Value.Digits)
			.BindWithValidation(
				PriceNumericControl,
				vm => vm.Price,
				stepSizeSource: vm => vm.PipSize)
			.BindProperty(PriceNumericControl, v => v.DefaultValue, vm => vm.DefaultPrice);

		bindingSet
			.BindItemsSourceAndSelectedItem(TextInputLayoutDropDown, vm => vm.TriggerMethods, vm => vm.SelectedTriggerMethod)
			.BindVisibility(TextInputLayoutDropDown, vm => vm.HasTriggerSide, TrueToVisibleFalseToGoneConverter.Instance);
	}

	protected override void Localize()
	{
		base.Localize();

		PriceNumericControl.Hint = MobileStrings.EntryPrice;
		TextInputLayoutDropDown.SetHint(MobileStrings.TriggerSide);
		// A colon is appended, so the label reads, for example, "Distance:".
		DistanceTextView.Text = MobileStrings.Distance + ":";
	}

	public override BindMode Prebind(IEntryPriceViewModel viewModel)
	{
		base.Prebind(viewModel);

		PriceNumericControl.StepSize = viewModel.PipSize;
		// Each dropdown row shows the option's Title. The second lambda casts the untyped item
		// back to the option interface, so any other item type makes it throw.
		TextInputLayoutDropDown.Setup(
			(inflater, dataContext, parent, layoutId) => PlainTextSpinnerItemView<IListOptionViewModelWithValue<OrderTriggerMethod>, string>.CreateAndInitialize(
				inflater,
				dataContext,
				parent,
				layoutId,
				s => s.Title),
			s => ((IListOptionViewModelWithValue<OrderTriggerMethod>)s).Title);

		TextInputLayoutDropDown.ItemsSource = viewModel.TriggerMethods;
		TextInputLayoutDropDown.SelectedItem = viewModel.SelectedTriggerMethod;
		TextInputLayoutDropDown.Visibility = TrueToVisibleFalseToGoneConverter.Instance.Convert(viewModel.HasTriggerSide);

		return BindMode.OneTime;
	}
}
