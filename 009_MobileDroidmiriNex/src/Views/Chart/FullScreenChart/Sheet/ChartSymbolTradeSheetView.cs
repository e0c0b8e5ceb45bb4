/*
 * Wraps a SymbolTradeView in a chart sheet and gives it the sheet view model's
 * SymbolTradeWithInfoViewModel as its data context. That context is set in two ways: directly in
 * Prebind, and through a data-context binding in CreateBindings. Prebind reports BindMode.OneTime
 * to the base class.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.Lifecycle;
using Core.Binding;
using Google.Android.Material.BottomSheet;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using BindingContext = Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Symbols.Trade;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Symbols.Trade;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet;

/// <summary>
/// Register exposes the view to Java under this name for use in layout XML.
/// </summary>
[Register("mirinex.ChartSymbolTradeSheetView")]
public sealed class ChartSymbolTradeSheetView : BindableView<ChartSymbolTradeSheetView, IChartSymbolTradeSheetViewModel>
{
    public ChartSymbolTradeSheetView(Context context) : base(context, null)
    {
    }

    public ChartSymbolTradeSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    /// <summary>
    /// Returning true turns on the base class's hide-keyboard-on-touch behavior for this sheet.
    /// </summary>
    protected override bool HasHideKeyboardOnTouchIfNotFocusedBehavior => true;
    
    protected override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.view_chart_symbol_trade_sheet;

    /// <summary>
    /// FindViewById runs on every access, so both CreateBindings and Prebind resolve the child from
    /// the inflated layout.
    /// </summary>
    private SymbolTradeView SymbolTradeView => FindViewById<SymbolTradeView>(Resource.Id.view_chart_symbol_trade_sheet_trade);

    protected override void CreateBindings(BindingContext.BindingDescriptionSet<ChartSymbolTradeSheetView, IChartSymbolTradeSheetViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // Keeps the child's DataContext tied to SymbolTradeWithInfoViewModel, so a change to that
        // property reaches the trade view.
        bindingSet.BindDataContext(SymbolTradeView, vm => vm.SymbolTradeWithInfoViewModel);
    }

    /// <summary>
    /// Calls the base first, then assigns the child's DataContext right away instead of waiting for
    /// the binding. It returns OneTime, whatever mode the base returned.
    /// </summary>
    public override BindMode Prebind(IChartSymbolTradeSheetViewModel viewModel)
    {
        base.Prebind(viewModel);

        SymbolTradeView.DataContext = viewModel.SymbolTradeWithInfoViewModel;

        return BindMode.OneTime;
    }
}
