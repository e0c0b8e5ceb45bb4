/*
 * Binds a market-range view model to three parts: a checkbox that switches the range on, a numeric
 * input for its value and bounds, and an overlay shown when the range is unavailable. Prebind
 * copies the current value, checked state and content visibility straight onto the views. Localize
 * sets the checkbox text and the input hint.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Base.MarketRange;

namespace Mobile.Droid.miriNex.Views.Controls;

[Register("ctrader.MarketRangeControl")]
public class MarketRangeControl: BindableView<MarketRangeControl, IMarketRangeViewModel>
{
    public MarketRangeControl(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.view_market_range_control;

    protected override void CreateBindings(BindingDescriptionSet<MarketRangeControl, IMarketRangeViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // Digits after the dot come from the digits info's PointDigits, falling back to 6 when the
        // view model or its value is null.
        bindingSet
            .BindWithValidation(ValueControl, nameof(ValueControl.Value), vm => vm.Value)
            .BindOneWay(ValueControl, (view, value) => view.MinValue = value, vm => vm.MinValue)
            .BindOneWay(ValueControl, (view, value) => view.MaxValue = value, vm => vm.MaxValue)
            .BindProperty(ValueControl, v => v.MaxDigitsAfterDot, vm => vm.DigitsInfoViewModel,
                vm => vm?.Value?.PointDigits ?? 6, BindingMode.OneWay);

        // Two-way, so ticking the checkbox writes IsEnabled back to the view model.
        bindingSet.BindChecked(
                target: IsEnabledCheckBox,
                sourceProperty: vm => vm.IsEnabled,
                BindingMode.TwoWay,
                null);

        // Content visibility follows IsEnabled, matching the conversion Prebind applies up front.
        bindingSet.BindVisibility(Content, vm => vm.IsEnabled);

        // The overlay is visible while IsAvailable is false, and clicking it runs
        // NotAvailableCommand.
        bindingSet
            .BindInvertedVisibility(NotAvailableOverlay, vm => vm.IsAvailable)
            .BindClick(NotAvailableOverlay, vm => vm.NotAvailableCommand);
    }

    protected override void Localize()
    {
        base.Localize();

        IsEnabledCheckBox.Text = MobileStrings.MarketRange;
        ValueControl.Hint = CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural;
    }

    public override BindMode Prebind(IMarketRangeViewModel viewModel)
    {
        base.Prebind(viewModel);

        ValueControl.Value = viewModel.Value;
        IsEnabledCheckBox.Checked = viewModel.IsEnabled;
        Content.Visibility = TrueToVisibleFalseToGoneConverter.Instance.Convert(viewModel.IsEnabled);

        return BindMode.OneTime;
    }

    /// <summary>
    /// Each view accessor searches the hierarchy on every access; nothing is cached.
    /// </summary>
    private MaterialIncrementableNumericControl ValueControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.valueControl);
    private CheckBox IsEnabledCheckBox => FindViewById<CheckBox>(Resource.Id.isEnabledCheckBox);
    private Group Content => FindViewById<Group>(Resource.Id.content);
    private View NotAvailableOverlay => FindViewById<View>(Resource.Id.notAvailableInfoOverlay);
}
