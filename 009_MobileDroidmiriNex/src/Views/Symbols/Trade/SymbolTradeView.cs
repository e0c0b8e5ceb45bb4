using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Symbols.Trade;

namespace Mobile.Droid.miriNex.Views.Symbols.Trade;

/// <summary>
/// The trade panel of a symbol: its view model (header quotes and trade controls) is active while
/// the panel is attached to the window, and the market order button opens a market order.
/// </summary>
[Register("mirinex.SymbolTradeView")]
public sealed class SymbolTradeView : BindableView<SymbolTradeView, ISymbolTradeWithInfoViewModel>
{
    private ISymbolTradeWithInfoViewModel _activeViewModel;

    public SymbolTradeView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.view_symbol_trade;

    private Button MarketOrderButton => FindViewById<Button>(Resource.Id.view_symbol_trade_marketOrder);

    protected override void CreateBindings(BindingDescriptionSet<SymbolTradeView, ISymbolTradeWithInfoViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.BindClickAndEnability(MarketOrderButton, vm => vm.MarketOrderCommand);
    }

    protected override void Localize()
    {
        base.Localize();

        MarketOrderButton.Text = MobileStrings.Market;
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
