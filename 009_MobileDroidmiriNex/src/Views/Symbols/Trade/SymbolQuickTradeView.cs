using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.Controls;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.Droid.miriNex.Views.Symbols.Trade;

/// <summary>
/// One-tap trading of a symbol: the size it trades, and a sell and a buy button at the current quotes, which place a market order on the tap
/// the quick-trade mode asks for (after its confirmation where the mode has one). A tap reaches the commands as the
/// button's click (the button raises its inner view's clicks on itself): each click is a single tap, two within the
/// double-tap time a double tap; the view model trades only on the tap that the mode names. The view model follows the
/// quotes while the buttons are attached to the window.
/// </summary>
[Register("mirinex.SymbolQuickTradeView")]
public sealed class SymbolQuickTradeView : BindableView<SymbolQuickTradeView, ISymbolQuickTradeViewModel>
{
    private ISymbolQuickTradeViewModel _activeViewModel;

    public SymbolQuickTradeView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_symbol_quick_trade;

    private SizeControlWithHeader SizeControl => FindViewById<SizeControlWithHeader>(Resource.Id.quickTradeSizeControl);

    private QuickSellButton SellButton => FindViewById<QuickSellButton>(Resource.Id.quickSellButton);

    private QuickBuyButton BuyButton => FindViewById<QuickBuyButton>(Resource.Id.quickBuyButton);

    protected override void CreateBindings(BindingDescriptionSet<SymbolQuickTradeView, ISymbolQuickTradeViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindDataContext(SizeControl, vm => vm.SizeViewModel)
            .BindOneWay(SellButton, (v, value) => v.Quote = value, vm => vm.QuotesViewModel.Bid)
            .BindClickAndEnability(SellButton, vm => vm.SellSingleTapCommand)
            .BindDoubleClick(SellButton, vm => vm.SellDoubleTapCommand)
            .BindOneWay(BuyButton, (v, value) => v.Quote = value, vm => vm.QuotesViewModel.Ask)
            .BindClickAndEnability(BuyButton, vm => vm.BuySingleTapCommand)
            .BindDoubleClick(BuyButton, vm => vm.BuyDoubleTapCommand);
    }

    protected override void OnLayoutAttachedToWindow()
    {
        base.OnLayoutAttachedToWindow();

        _activeViewModel = DataContext;
        _activeViewModel?.Activate();
    }

    protected override void OnLayoutDetachedFromWindow()
    {
        _activeViewModel?.Deactivate();
        _activeViewModel = null;

        base.OnLayoutDetachedFromWindow();
    }
}
