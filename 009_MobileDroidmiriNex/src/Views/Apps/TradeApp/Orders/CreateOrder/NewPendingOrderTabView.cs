using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The limit, stop and stop-limit tabs of the new-order page: the shared order controls, the entry
/// price, the expiry and, on the stop-limit tab, the limit range past the stop price.
/// </summary>
public class NewPendingOrderTabView : NewOrderTabViewBase<NewPendingOrderTabViewModelBase>
{
    private View PendingOrderSection => FindViewById<View>(Resource.Id.pendingOrderSection);
    private EntryPriceControl EntryPriceControl => FindViewById<EntryPriceControl>(Resource.Id.entryPriceControl);
    private MaterialIncrementableNumericControl StopLimitRangeNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.stopLimitRangeNumericControl);
    private CheckBox ExpiryCheckBox => FindViewById<CheckBox>(Resource.Id.expiryCheckBox);
    private TextView ExpiryTextView => FindViewById<TextView>(Resource.Id.expiryTextView);

    protected override void Localize(View view)
    {
        base.Localize(view);

        PendingOrderSection.Visibility = ViewStates.Visible;
        ExpiryCheckBox.Text = MobileStrings.ExpiryDate;
        StopLimitRangeNumericControl.Hint = $"{MobileStrings.StopLimit} ({CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural})";
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<NewPendingOrderTabViewModelBase>, NewPendingOrderTabViewModelBase> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindDataContext(EntryPriceControl, vm => vm.EntryPriceViewModel)
            .BindProperty(StopLimitRangeNumericControl, v => v.Value, vm => vm.StopLimitRange, BindingMode.TwoWay)
            .BindVisibility(StopLimitRangeNumericControl, vm => vm.TabKind, kind => kind == CreateOrderTabKind.StopLimit)
            .BindChecked(ExpiryCheckBox, vm => vm.IsExpiryEnabled, BindingMode.TwoWay)
            .BindText(ExpiryTextView, vm => vm.ExpiryDateTime, StringFormatConverter.Instance, "{0:yyyy-MM-dd HH:mm}")
            .BindVisibility(ExpiryTextView, vm => vm.IsExpiryEnabled);
    }
}
