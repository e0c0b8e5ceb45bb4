/*
 * Extends the shared protection editor base for stop losses. It adds its own layout, two check
 * boxes and a trigger side text. The check boxes write back to the view model in both directions.
 * The trigger text shows the selected method, opens the method picker when tapped, and is enabled
 * by a view model flag. The guaranteed stop check box reads one state value for both its
 * visibility and whether it can be changed.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Converters;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// The stop loss editor of the modify-position screen, with the position's trailing stop, its
/// guaranteed stop where the symbol allows one (locked once the position has it) and its trigger side.
/// </summary>
public sealed class ModifyPositionStopLossControl : ModifyPositionProtectionControlBase<ModifyPositionStopLossControl, IModifyPositionStopLossViewModel>
{
    public ModifyPositionStopLossControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    /// <summary>
    /// StopLoss is the localized string from the static using of MobileStrings.
    /// </summary>
    protected override string Title => StopLoss;

    /// <summary>
    /// This overrides the base layout, so the check box and trigger ids looked up at the bottom of
    /// the class must exist in control_stop_loss_modify_position.
    /// </summary>
    protected override int LayoutId => Resource.Layout.control_stop_loss_modify_position;

    /// <summary>
    /// The base captions are written first, then the two check box captions. The trigger text is
    /// left out because its text is bound.
    /// </summary>
    protected override void Localize()
    {
        base.Localize();

        TrailingStopLossCheckBox.Text = TrailingStopLoss;
        GuaranteedStopLossCheckBox.Text = GuaranteedStopLoss;
    }

    /// <summary>
    /// TwoWay means a tap on either check box writes IsTrailingStopLoss or IsGuaranteedStopLoss
    /// back to the view model. The trigger text passes the method title through
    /// StringFormatConverter, using the localized TriggerSide joined with ": {0}" as the format, so
    /// a title T shows as "&lt;TriggerSide&gt;: T". Enabled is bound by its property name, while
    /// the guaranteed check box uses a lambda. Its visibility goes through EqualToGoneConverter
    /// with GuaranteedStopLossState.None, and its Enabled through EqualsToBooleanConverter with
    /// GuaranteedStopLossState.FullAccess. Because both read the same state, one state change
    /// updates both at once.
    /// </summary>
    protected override void CreateBindings(BindingDescriptionSet<ModifyPositionStopLossControl, IModifyPositionStopLossViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindChecked(TrailingStopLossCheckBox, vm => vm.IsTrailingStopLoss, BindingMode.TwoWay)
            .BindText(TriggerMethodTextView, vm => vm.SelectedTriggerMethod.Title, StringFormatConverter.Instance, TriggerSide + ": {0}")
            .BindClick(TriggerMethodTextView, vm => vm.SelectTriggerMethodCommand)
            .BindProperty(TriggerMethodTextView, nameof(View.Enabled), vm => vm.IsOrderTriggerMethodEnabled)
            .BindChecked(GuaranteedStopLossCheckBox, vm => vm.IsGuaranteedStopLoss, BindingMode.TwoWay)
            .BindVisibility(GuaranteedStopLossCheckBox, vm => vm.GuaranteedStopLossStateViewModel.Value, EqualToGoneConverter.Instance, GuaranteedStopLossState.None)
            .BindProperty(GuaranteedStopLossCheckBox, v => v.Enabled, vm => vm.GuaranteedStopLossStateViewModel.Value, EqualsToBooleanConverter.Instance, GuaranteedStopLossState.FullAccess);
    }

    /// <summary>
    /// All three are looked up on every read; the properties are used in Localize and
    /// CreateBindings, which run after the layout exists.
    /// </summary>
    private CheckBox TrailingStopLossCheckBox => FindViewById<CheckBox>(Resource.Id.trailingStopLossCheckBox);

    private CheckBox GuaranteedStopLossCheckBox => FindViewById<CheckBox>(Resource.Id.guaranteedStopLossCheckBox);

    private TextView TriggerMethodTextView => FindViewById<TextView>(Resource.Id.triggerMethodTextView);
}
