/*
 * Shows a target in a chart sheet, taking every value from the nested
 * TargetActionSheetContentViewModel. Three text views are bound one-way to its term,
 * symbol-and-price and user date-time strings. Two image buttons run its show-details and
 * show-settings commands, and a TargetTradeView receives its TradeViewModel as data context. The
 * view itself keeps no state beyond the view lookups.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.Lifecycle;
using Core.Binding;
using Core.Binding.Bindings;
using Google.Android.Material.BottomSheet;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using BindingContext = Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Chart.Targets.ActionSheet;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Targets;

/// <summary>
/// Register exposes the view to Java under this name for layout inflation.
/// </summary>
[Register("mirinex.TradingCentralChartTargetSheetView")]
public sealed class TradingCentralChartTargetSheetView : BindableView<TradingCentralChartTargetSheetView, ITradingCentralChartTargetSheetViewModel>
{
    public TradingCentralChartTargetSheetView(Context context) : base(context, null)
    {
    }
    
    public TradingCentralChartTargetSheetView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    /// <summary>
    /// Opts into the base class's hide-keyboard-on-touch behavior, in the same way as the trade
    /// sheet.
    /// </summary>
    protected override bool HasHideKeyboardOnTouchIfNotFocusedBehavior => true;
    protected override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.view_chart_target_new_sheet_trading_central;

    /// <summary>
    /// Each lookup runs FindViewById on every access against the layout given by LayoutId.
    /// </summary>
    private TextView TargetTermTextView => FindViewById<TextView>(Resource.Id.view_chart_target_new_sheet_trading_central_targetTerm);
    private TextView SymbolNameAndTargetPriceTextView => FindViewById<TextView>(Resource.Id.view_chart_target_new_sheet_trading_central_symbolNameAndTargetPrice);
    private TextView UserDateTimeTextView => FindViewById<TextView>(2131234252);
    private ImageButton ShowDetailsImageButton => FindViewById<ImageButton>(Resource.Id.view_chart_target_new_sheet_trading_central_showDetailsButton);
    private ImageButton ShowSettingsImageButton => FindViewById<ImageButton>(Resource.Id.view_chart_target_new_sheet_trading_central_showSettingsButton);
    private TargetTradeView TargetTradeView => FindViewById<TargetTradeView>(2131234251);

    protected override void CreateBindings(BindingContext.BindingDescriptionSet<TradingCentralChartTargetSheetView, ITradingCentralChartTargetSheetViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The trailing ! only silences nullable warnings; it adds no runtime null check. Every
        // path goes through TargetActionSheetContentViewModel, so all five bindings depend on that
        // nested object.
        bindingSet
            .BindClickAndEnability(ShowDetailsImageButton!, vm => vm.TargetActionSheetContentViewModel.ShowDetailsCommand)
            .BindClickAndEnability(ShowSettingsImageButton!, vm => vm.TargetActionSheetContentViewModel.ShowSettingsCommand)
            .BindText(TargetTermTextView!, vm => vm.TargetActionSheetContentViewModel.TargetTermString, BindingMode.OneWay)
            .BindText(SymbolNameAndTargetPriceTextView!, vm => vm.TargetActionSheetContentViewModel.SymbolNameAndTargetPrice, BindingMode.OneWay)
            .BindText(UserDateTimeTextView!, vm => vm.TargetActionSheetContentViewModel.UserDateTimeString, BindingMode.OneWay);

        // The trade view gets its own data context from the nested TradeViewModel, so its internal
        // bindings resolve against that object and not this sheet's view model.
        bindingSet
            .BindDataContext(TargetTradeView, vm => vm.TargetActionSheetContentViewModel.TradeViewModel);
    }
}
