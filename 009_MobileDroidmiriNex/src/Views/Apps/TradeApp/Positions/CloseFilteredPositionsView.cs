/*
 * Binds the close-positions screen to CloseFilteredPositionsViewModel. Four check boxes choose
 * trade side and profit state, and each writes its state back two-way. The close button takes its
 * text from the view model. Its click and enabled state are bound to ClosePositionsCommand.
 * Localize sets only the check-box captions; the button text is not set there because a binding
 * supplies it.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions;

/// <summary>
/// The close-positions screen: the buy, sell, profitable and losing filters and the button that
/// closes the positions they select (its text counts them).
/// </summary>
public class CloseFilteredPositionsView : BaseFullScreenFragment<CloseFilteredPositionsViewModel>
{
    protected override int LayoutId => Resource.Layout.CloseFilteredPositionsView;

    /// <summary>
    /// Each of these check boxes is looked up by id on every access, so it is valid only after the
    /// layout has been inflated.
    /// </summary>
    private CheckBox BuyCheckBox => FindViewById<CheckBox>(Resource.Id.closePositions_buyCheckBox);
    private CheckBox SellCheckBox => FindViewById<CheckBox>(Resource.Id.closePositions_sellCheckBox);
    private CheckBox ProfitableCheckBox => FindViewById<CheckBox>(Resource.Id.closePositions_profitableCheckBox);
    private CheckBox LosingCheckBox => FindViewById<CheckBox>(Resource.Id.closePositions_losingCheckBox);
    private Button CloseButton => FindViewById<Button>(Resource.Id.closePositions_closeButton);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<CloseFilteredPositionsViewModel>, CloseFilteredPositionsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Ticking a box updates its flag in the view model, and a change of the flag in the view
        // model updates the box. The view model decides how the four flags combine into the set of
        // positions to close.
        bindingSet.BindChecked(BuyCheckBox, vm => vm.IsBuyTradeSideSelected, BindingMode.TwoWay)
            .BindChecked(SellCheckBox, vm => vm.IsSellTradeSideSelected, BindingMode.TwoWay)
            .BindChecked(ProfitableCheckBox, vm => vm.IsNetPnLProfitableSelected, BindingMode.TwoWay)
            .BindChecked(LosingCheckBox, vm => vm.IsNetPnLLosingSelected, BindingMode.TwoWay)
            .BindText(CloseButton, vm => vm.ClosePositionsCommandText)
            .BindClickAndEnability(CloseButton, vm => vm.ClosePositionsCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The profitable and losing boxes use the WinningTrades and LosingTrades strings, not
        // strings named after their properties.
        BuyCheckBox.Text = MobileStrings.Buy;
        SellCheckBox.Text = MobileStrings.Sell;
        ProfitableCheckBox.Text = MobileStrings.WinningTrades;
        LosingCheckBox.Text = MobileStrings.LosingTrades;
    }
}
