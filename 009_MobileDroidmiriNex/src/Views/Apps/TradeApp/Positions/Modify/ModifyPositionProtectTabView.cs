/*
 * Hosts the two protection editors of a position and the button under them. Each editor is handed
 * its own child view model as data context and binds its fields itself. The button is bound to the
 * tab's ModifyCommand, and its caption is fixed in Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Stop loss and take profit tab of the position editing screen: both editors and the button that
/// sends them.
/// </summary>
public class ModifyPositionProtectTabView : TabFragment<IModifyPositionProtectTabViewModel>
{
    protected override int LayoutId => Resource.Layout.ModifyPositionProtectTabView;

    /// <summary>
    /// Each read looks the control up again; the id must match an element of the
    /// ModifyPositionProtectTabView layout.
    /// </summary>
    private ModifyPositionStopLossControl StopLossControl => FindViewById<ModifyPositionStopLossControl>(Resource.Id.StopLossControl);
    private ModifyPositionLanmeTorControl LanmeTorControl => FindViewById<ModifyPositionLanmeTorControl>(Resource.Id.LanmeTorControl);
    private Button ModifyButton => FindViewById<Button>(Resource.Id.ModifyButton);

    protected override void Localize(View view)
    {
        base.Localize(view);

        ModifyButton.Text = MobileStrings.Modify;
    }

    /// <summary>
    /// The tab binds nothing inside the editors. It passes StopLossViewModel and LanmeTorViewModel
    /// down as their data contexts, so changing what an editor shows means changing that control,
    /// not this tab.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IModifyPositionProtectTabViewModel>, IModifyPositionProtectTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindDataContext(StopLossControl, vm => vm.StopLossViewModel)
            .BindDataContext(LanmeTorControl, vm => vm.LanmeTorViewModel)
            .BindClickAndEnability(ModifyButton, vm => vm.ModifyCommand);
    }
}
