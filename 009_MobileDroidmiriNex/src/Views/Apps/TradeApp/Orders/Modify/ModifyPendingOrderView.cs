/*
 * Binds the modify screen of a pending order to ModifyPendingOrderViewModel. The symbol name is
 * read-only text. The entry price, stop loss and LanmeTor are edited in TextInputLayout fields
 * through one helper. The helper makes each field a two-way decimal binding and shows beside it
 * the validation error the view model keeps under that property's name. The modify and cancel
 * buttons each run their own command. Localize sets only fixed hints and button titles.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Helpers;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.Modify;

/// <summary>
/// Modify screen of a pending order: its symbol, the entry price, stop loss and take profit
/// fields, the button that sends them and the one that cancels the order.
/// </summary>
public class ModifyPendingOrderView : BaseFullScreenFragment<ModifyPendingOrderViewModel>
{
    protected override int LayoutId => Resource.Layout.ModifyPendingOrderView;

    private TextView SymbolNameTextView => FindViewById<TextView>(Resource.Id.modifyOrder_symbolNameTextView);
    private TextInputLayout EntryPriceTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.modifyOrder_entryPriceTextInputLayout);
    private TextInputLayout StopLossTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.modifyOrder_stopLossTextInputLayout);
    private TextInputLayout LanmeTorTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.modifyOrder_lanmeTorTextInputLayout);
    private Button ModifyButton => FindViewById<Button>(Resource.Id.modifyOrder_modifyButton);
    private Button CancelOrderButton => FindViewById<Button>(Resource.Id.modifyOrder_cancelOrderButton);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ModifyPendingOrderViewModel>, ModifyPendingOrderViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The symbol comes from the order the view model holds, and it is one-way only.
        bindingSet.BindText(SymbolNameTextView, vm => vm.Order.SymbolName);
        BindPrice(bindingSet, EntryPriceTextInputLayout, vm => vm.EntryPrice);
        BindPrice(bindingSet, StopLossTextInputLayout, vm => vm.StopLoss);
        BindPrice(bindingSet, LanmeTorTextInputLayout, vm => vm.LanmeTor);
        bindingSet.BindClickAndEnability(ModifyButton, vm => vm.ModifyCommand)
            .BindClickAndEnability(CancelOrderButton, vm => vm.CancelCommand);
    }

    /// <summary>
    /// The generic TValue lets one helper take any price property of the view model; the expression
    /// serves both as the binding source and as the source of the error key.
    /// </summary>
    private static void BindPrice<TValue>(BindingDescriptionSet<BaseFragment<ModifyPendingOrderViewModel>, ModifyPendingOrderViewModel> bindingSet,
        TextInputLayout target, System.Linq.Expressions.Expression<System.Func<ModifyPendingOrderViewModel, TValue>> source)
    {
        // The text binding is built by TextInputLayoutTextTwoWayBinding, so edits in the field
        // flow back to the view model. DecimalToStringConverter converts the value between decimal
        // and text in both directions.
        bindingSet.Bind(target)
            .ForTargetBindingFactory(v => new TextInputLayoutTextTwoWayBinding(v, BindingMode.TwoWay))
            .Mode(BindingMode.TwoWay)
            .To(source)
            .WithConversion(DecimalToStringConverter.Instance);
        // The field shows the error that the view model's validator files under the bound property.
        var propertyName = PropertyChangedHelper.GetPropertyName(source);
        // The key is taken from the expression: vm => vm.StopLoss gives "StopLoss", so this field
        // shows Errors["StopLoss"].
        bindingSet.BindOneWay(target, (v, error) => v.Error = error, vm => vm.Errors[propertyName]);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        EntryPriceTextInputLayout.Hint = MobileStrings.EntryPrice;
        StopLossTextInputLayout.Hint = MobileStrings.StopLoss;
        LanmeTorTextInputLayout.Hint = MobileStrings.LanmeTor;
        ModifyButton.Text = MobileStrings.Modify;
        CancelOrderButton.Text = MobileStrings.CancelOrder;
    }
}
