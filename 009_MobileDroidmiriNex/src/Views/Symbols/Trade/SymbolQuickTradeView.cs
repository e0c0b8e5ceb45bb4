using Android.Content;
using Android.Runtime;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.Droid.miriNex.Views.Symbols.Trade;

/// <summary>
/// One-tap trading of a symbol: a sell and a buy button at the current quotes, which place a market order on the tap
/// the quick-trade mode asks for (after its confirmation where the mode has one). The view model follows the quotes
/// while the buttons are attached to the window.
/// </summary>
[Register("mirinex.SymbolQuickTradeView")]
public sealed class SymbolQuickTradeView : BindableView<SymbolQuickTradeView, ISymbolQuickTradeViewModel>
{
    private ISymbolQuickTradeViewModel _activeViewModel;

    public SymbolQuickTradeView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_symbol_quick_trade;

    private QuickSellButton SellButton => FindViewById<QuickSellButton>(Resource.Id.quickSellButton);

    private QuickBuyButton BuyButton => FindViewById<QuickBuyButton>(Resource.Id.quickBuyButton);

    protected override void CreateBindings(BindingDescriptionSet<SymbolQuickTradeView, ISymbolQuickTradeViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet
            .BindOneWay(SellButton, (v, value) => v.Quote = value, vm => vm.QuotesViewModel.Bid)
            .BindSingleClickAndEnability(SellButton, vm => vm.SellSingleTapCommand)
            .BindDoubleClick(SellButton, vm => vm.SellDoubleTapCommand)
            .BindOneWay(BuyButton, (v, value) => v.Quote = value, vm => vm.QuotesViewModel.Ask)
            .BindSingleClickAndEnability(BuyButton, vm => vm.BuySingleTapCommand)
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
