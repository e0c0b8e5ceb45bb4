/*
 * Implements stop loss and take profit editors on the shared control_protection layout; subclasses
 * supply only Header. Localize fills in the checkbox text and the pips hint. The bindings tie the
 * checkbox to IsEnabled and configure the numeric control with the value, default, digits and
 * limits from the view model.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.ViewModels.Controls.Base;

namespace Mobile.Droid.miriNex.Views.Controls.Protections;

/// <summary>
/// A protection (stop loss or take profit) set by a distance in pips: a checkbox titled by the
/// subclass's Header switches it on, and the pips field shows only while it is on.
/// </summary>
public abstract class ProtectionControl<TView, TViewModel> : BindableView<TView, TViewModel>
    where TView : ProtectionControl<TView, TViewModel>
    where TViewModel : class, IProtectionViewModel
{
    protected ProtectionControl(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    protected abstract string Header { get; }

    protected override int LayoutId => Resource.Layout.control_protection;

    protected override void Localize()
    {
        base.Localize();

        IsEnabledCheckBox.Text = Header;
        // The hint is the plural word for pips from the broker-specific strings provider.
        PipsMaterialIncrementableNumericControl.Hint = CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural;
    }

    protected override void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindChecked(IsEnabledCheckBox, vm => vm.IsEnabled, BindingMode.TwoWay)
            .BindVisibility(ContentContainer, vm => vm.IsEnabled)
            .BindWithValidation(PipsMaterialIncrementableNumericControl, vm => vm.PipsValue)
            .BindProperty(PipsMaterialIncrementableNumericControl, v => v.DefaultValue, vm => vm.PipsDefaultValue)
            .BindOneWay(PipsMaterialIncrementableNumericControl, (v, value) => v.MaxDigitsAfterDot = value, vm => vm.DigitsInfoViewModel.Value.PointDigits)
            .BindOneWay(PipsMaterialIncrementableNumericControl, (v, value) => { if (value != null) v.MinValue = value.Value; }, vm => vm.MinPipsValue)
            .BindOneWay(PipsMaterialIncrementableNumericControl, (v, value) => { if (value != null) v.MaxValue = value.Value; }, vm => vm.MaxPipsValue);
    }

    private CheckBox IsEnabledCheckBox => FindViewById<CheckBox>(Resource.Id.isEnabledCheckBox);

    private View ContentContainer => FindViewById(Resource.Id.contentContainer);

    private MaterialIncrementableNumericControl PipsMaterialIncrementableNumericControl
        => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.pipsMaterialIncrementableNumericControl);
}
