/*
 * Binds the modify tab's views to ModifyPositionModifyTabViewModel. The three summary texts are
 * read through the view model's PositionContextViewModel. The size control receives SizeViewModel
 * as its own data context. The buy, sell and modify buttons are tied to commands. The bottom
 * button's title, its subtitle and the message text all come from the view model. Only the buy and
 * sell captions are fixed strings, set in Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Modify tab of the position editing screen: the position's summary, its desired size and side, and the button
/// that sends the change with the action's texts.
/// </summary>
public class ModifyPositionModifyTabView : TabFragment<ModifyPositionModifyTabViewModel>
{
    protected override int LayoutId => Resource.Layout.ModifyPositionModifyTabView;

    /// <summary>
    /// Each property re-runs FindViewById on every read. The ids must exist in the
    /// ModifyPositionModifyTabView layout, or the property returns null.
    /// </summary>
    private TextView EntryPriceTextView => FindViewById<TextView>(Resource.Id.positionSummaryEntryPriceTextView);
    private TextView NetProfitTextView => FindViewById<TextView>(Resource.Id.positionSummaryNetProfitTextView);
    private TextView MarginTextView => FindViewById<TextView>(Resource.Id.positionSummaryMarginTextView);
    private SizeControlWithHeader SizeControl => FindViewById<SizeControlWithHeader>(Resource.Id.ModifySizeControl);
    private Button BuyButton => FindViewById<Button>(Resource.Id.ModifyBuyButton);
    private Button SellButton => FindViewById<Button>(Resource.Id.ModifySellButton);
    private TextView ModifyMessageTextView => FindViewById<TextView>(Resource.Id.ModifyMessageTextView);
    private Button ModifyButton => FindViewById<Button>(Resource.Id.ModifyPositionButton);
    private TextView ModifyButtonSubtitleTextView => FindViewById<TextView>(Resource.Id.ModifyPositionButtonSubtitleTextView);

    protected override void Localize(View view)
    {
        base.Localize(view);

        BuyButton.Text = MobileStrings.Buy;
        SellButton.Text = MobileStrings.Sell;
    }

    /// <summary>
    /// The entry price fills the {0} placeholder of the localized EntryPrice_0 format string. The
    /// net profit text is the NetPnLShort caption, a colon and a space, then NetProfitText. For
    /// example, a NetProfitText of 12.50 gives "&lt;caption&gt;: 12.50". The size control does its
    /// own bindings once it gets SizeViewModel. The modify button has two bindings: its text to
    /// StickyButtonTitle and its clicks to ModifyCommand.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ModifyPositionModifyTabViewModel>, ModifyPositionModifyTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindOneWay(EntryPriceTextView, (v, value) => v.Text = string.Format(MobileStrings.EntryPrice_0, value), vm => vm.PositionContextViewModel.EntryPrice)
            .BindOneWay(NetProfitTextView, (v, value) => v.Text = $"{MobileStrings.NetPnLShort}: {value}", vm => vm.PositionContextViewModel.NetProfitText)
            .BindText(MarginTextView, vm => vm.PositionContextViewModel.MarginText)
            .BindDataContext(SizeControl, vm => vm.SizeViewModel)
            .BindClickAndEnability(BuyButton, vm => vm.BuyCommand)
            .BindClickAndEnability(SellButton, vm => vm.SellCommand)
            .BindText(ModifyMessageTextView, vm => vm.ModifyMessage)
            .BindText(ModifyButton, vm => vm.StickyButtonTitle)
            .BindText(ModifyButtonSubtitleTextView, vm => vm.StickyButtonSubtitle)
            .BindClickAndEnability(ModifyButton, vm => vm.ModifyCommand);
    }
}
