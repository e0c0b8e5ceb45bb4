using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Converters;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Controls.Protections;

/// <summary>
/// The stop loss of a quick trade or an order. The registered Java name is what layout XML uses to
/// inflate this control. Below the pips it offers the trailing stop and the trigger side; a symbol's
/// stop loss (an order's) also offers the guaranteed stop where the symbol allows it and locks the
/// trigger side where the account does, which the quick-trade settings' stop loss does not have.
/// </summary>
[global::Android.Runtime.Register("ctrader.StopLossControl")]
public sealed class StopLossControl : ProtectionControl<StopLossControl, IStopLossViewModel>
{
    public StopLossControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override string Header => StopLoss;

    protected override int LayoutId => Resource.Layout.control_stop_loss;

    protected override void Localize()
    {
        base.Localize();

        TrailingStopLossCheckBox.Text = TrailingStopLoss;
        GuaranteedStopLossCheckBox.Text = GuaranteedStopLoss;
    }

    protected override void CreateBindings(BindingDescriptionSet<StopLossControl, IStopLossViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindChecked(TrailingStopLossCheckBox, vm => vm.IsTrailingStopLoss, BindingMode.TwoWay)
            .BindText(TriggerMethodTextView, vm => vm.SelectedTriggerMethod.Title, StringFormatConverter.Instance, TriggerSide + ": {0}")
            .BindClick(TriggerMethodTextView, vm => vm.SelectTriggerMethodCommand)
            .BindProperty(TriggerMethodTextView, nameof(View.Enabled), vm => ((ISymbolStopLossViewModel)vm).IsOrderTriggerMethodEnabled, fallback: true)
            .BindChecked(GuaranteedStopLossCheckBox, vm => ((ISymbolStopLossViewModel)vm).IsGuaranteedStopLoss, BindingMode.TwoWay)
            .BindVisibility(GuaranteedStopLossCheckBox, vm => ((ISymbolStopLossViewModel)vm).GuaranteedStopLossStateViewModel.Value, EqualToGoneConverter.Instance, GuaranteedStopLossState.None)
            .BindProperty(GuaranteedStopLossCheckBox, v => v.Enabled, vm => ((ISymbolStopLossViewModel)vm).GuaranteedStopLossStateViewModel.Value, EqualsToBooleanConverter.Instance, GuaranteedStopLossState.FullAccess);
    }

    private CheckBox TrailingStopLossCheckBox => FindViewById<CheckBox>(Resource.Id.trailingStopLossCheckBox);

    private CheckBox GuaranteedStopLossCheckBox => FindViewById<CheckBox>(Resource.Id.guaranteedStopLossCheckBox);

    private TextView TriggerMethodTextView => FindViewById<TextView>(Resource.Id.triggerMethodTextView);
}
