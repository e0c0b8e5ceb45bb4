/*
 * Abstract Android view for editing one position-protection setting against an
 * IModifyPositionProtectionViewModel. A checkbox turns the setting on or off, price and pips
 * numeric inputs edit it, and three read-only texts show balance percent, gross profit and
 * estimated distance. Localize fills in the fixed texts, and CreateBindings ties each control to a
 * view-model value. Child views are looked up by resource id in the
 * control_protection_modify_position layout.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Items;
using Mobile.ViewModels.Converters;
using Mobile.ViewModels.ValueSources;

namespace Mobile.Droid.miriNex.Views.Controls.Protections
{
	public abstract class ModifyPositionProtectionControlBase<TView, TViewModel> : BindableView<TView, TViewModel>
		where TView : ModifyPositionProtectionControlBase<TView, TViewModel>
		where TViewModel : class, IModifyPositionProtectionViewModel
	{
		/// <summary>
		/// Text shown on the enabling checkbox; each concrete subclass supplies it.
		/// </summary>
		protected abstract string Title { get; }

		protected ModifyPositionProtectionControlBase(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		protected override int LayoutId => Resource.Layout.control_protection_modify_position;

		protected override void Localize()
		{
			base.Localize();

			IsEnabledCheckBox.Text = Title;
			// The pips hint comes from the broker-specific strings provider, while the price hint
			// is a fixed localized string.
			PipsMaterialIncrementableNumericControl.Hint = CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural;
			PriceMaterialIncrementableNumericControl.Hint = MobileStrings.Price;
		}

		protected override void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			bindingSet.BindChecked(IsEnabledCheckBox, vm => vm.IsEnabled);
			// The container holding the inputs and result texts is shown or hidden to follow
			// IsEnabled, the same value the checkbox is bound to.
			bindingSet.BindVisibility(ContentContainer, vm => vm.IsEnabled);
			// The number of price decimals follows Digits from the digit info, while pips below
			// use PointDigits instead.
			bindingSet.BindOneWay(PriceMaterialIncrementableNumericControl, (v, value) => v.MaxDigitsAfterDot = value, vm => vm.DigitsInfoViewModel.Value.Digits);

			// The price binding also passes the digit info's PipSize to BindWithValidation. The
			// pips default value is cast to decimal? to match the control's DefaultValue type.
			bindingSet
				.BindWithValidation(PriceMaterialIncrementableNumericControl, vm => vm.Price, null, vm => vm.DigitsInfoViewModel.Value.PipSize)
				.BindWithValidation(PipsMaterialIncrementableNumericControl, vm => vm.PipsValue)
				.BindOneWay(PipsMaterialIncrementableNumericControl, (v, value) => v.MaxDigitsAfterDot = value, vm => vm.DigitsInfoViewModel.Value.PointDigits)
				.BindProperty(PipsMaterialIncrementableNumericControl, v => v.DefaultValue, vm => (decimal?)vm.PipsDefaultValue);

			// Each text goes through its own converter; profit and distance also pass a localized
			// format string as the converter parameter.
			bindingSet
				.BindText(BalanceTextView, vm => vm.BalancePercent.Value, BalancePercentConverter.Instance)
				.BindText(ProfitTextView, vm => vm.Profit.Value, StringFormatConverter.Instance, MobileStrings.Protection_GrossProfit_0)
				.BindText(EstimatedDistanceTextView, vm => vm.EstimatedDistance.Value, EstimatedToStringConverter.Instance, MobileStrings.Distance_0);
		}

		/// <summary>
		/// These properties call FindViewById on every read, so no view reference is kept between
		/// calls.
		/// </summary>
		private MaterialIncrementableNumericControl PipsMaterialIncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.pipsMaterialIncrementableNumericControl);
		private MaterialIncrementableNumericControl PriceMaterialIncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.priceMaterialIncrementableNumericControl);
		private View ContentContainer => FindViewById(Resource.Id.contentContainer);
		private TextView BalanceTextView => FindViewById<TextView>(Resource.Id.balanceTextView);
		private TextView ProfitTextView => FindViewById<TextView>(Resource.Id.profitTextView);
		private TextView EstimatedDistanceTextView => FindViewById<TextView>(Resource.Id.estimatedDistanceTextView);
		/// <summary>
		/// Protected rather than private so subclasses can reach the checkbox.
		/// </summary>
		protected CheckBox IsEnabledCheckBox => FindViewById<CheckBox>(Resource.Id.isEnabledCheckBox);
	}
}
