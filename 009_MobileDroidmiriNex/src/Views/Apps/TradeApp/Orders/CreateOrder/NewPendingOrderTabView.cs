/*
 * Fills the pending-order tabs of the new-order page on top of the controls that
 * NewOrderTabViewBase binds. Localize shows the pending section of the shared layout and sets the
 * fixed texts and picker modes. CreateBindings then binds the entry price, the stop-limit range
 * and the expiry. The expiry date and time each use three bindings on one button: a two-way value,
 * a one-way display text and a one-way error. Both buttons are hidden while the expiry check box
 * is off.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.DateAndTime;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The limit, stop and stop-limit tabs of the new-order page: the shared order controls, the entry
/// price, the expiry (its day and time picked with the date and time pickers, with the validator's messages) and, on
/// the stop-limit tab, the limit range past the stop price.
/// </summary>
public class NewPendingOrderTabView : NewOrderTabViewBase<NewPendingOrderTabViewModelBase>
{
    /// <summary>
    /// The section belongs to the shared NewOrderTabView layout; only this subclass makes it
    /// visible, while the market tab leaves it as the layout has it.
    /// </summary>
    private View PendingOrderSection => FindViewById<View>(Resource.Id.pendingOrderSection);
    private EntryPriceControl EntryPriceControl => FindViewById<EntryPriceControl>(Resource.Id.entryPriceControl);
    private MaterialIncrementableNumericControl StopLimitRangeNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.stopLimitRangeNumericControl);
    private CheckBox ExpiryCheckBox => FindViewById<CheckBox>(Resource.Id.expiryCheckBox);
    private MaterialDateButton ExpiryDateButton => FindViewById<MaterialDateButton>(Resource.Id.expiryDateButton);
    private MaterialDateButton ExpiryTimeButton => FindViewById<MaterialDateButton>(Resource.Id.expiryTimeButton);

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The section is shown here, in Localize, so it is already visible before any binding
        // runs.
        PendingOrderSection.Visibility = ViewStates.Visible;
        ExpiryCheckBox.Text = MobileStrings.ExpiryDate;
        ExpiryDateButton.Mode = DateTimeSelectionKind.Date;
        ExpiryDateButton.SetHint(MobileStrings.Date);
        ExpiryDateButton.SetDialogTitle(MobileStrings.ExpiryDate);
        ExpiryTimeButton.Mode = DateTimeSelectionKind.Time;
        ExpiryTimeButton.SetHint(MobileStrings.ExpiryTime);
        ExpiryTimeButton.SetDialogTitle(MobileStrings.ExpiryTime);
        // The hint joins the localized StopLimit word with the broker-specific plural for pips in
        // brackets.
        StopLimitRangeNumericControl.Hint = $"{MobileStrings.StopLimit} ({CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural})";
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<NewPendingOrderTabViewModelBase>, NewPendingOrderTabViewModelBase> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The stop-limit range is edited two-way but shown only when TabKind is StopLimit, so the
        // limit and stop tabs hide it. The date and time each write the picked value back two-way,
        // and they set the button text in a separate binding. The date text uses a year-month-day
        // pattern with zero padding. The time text uses the escaped-colon hh:mm pattern that
        // TimeSpan custom formats need, so 9 hours 5 minutes shows as "09:05".
        bindingSet
            .BindDataContext(EntryPriceControl, vm => vm.EntryPriceViewModel)
            .BindProperty(StopLimitRangeNumericControl, v => v.Value, vm => vm.StopLimitRange, BindingMode.TwoWay)
            .BindVisibility(StopLimitRangeNumericControl, vm => vm.TabKind, kind => kind == CreateOrderTabKind.StopLimit)
            .BindChecked(ExpiryCheckBox, vm => vm.IsExpiryEnabled, BindingMode.TwoWay)
            .BindProperty(ExpiryDateButton, nameof(MaterialDateButton.Date), vm => vm.ExpiryDate, bindMode: BindingMode.TwoWay)
            .BindOneWay(ExpiryDateButton, (v, date) => v.SetDateText($"{date:yyyy-MM-dd}"), vm => vm.ExpiryDate)
            .BindOneWay(ExpiryDateButton, (v, error) => v.Error = error, vm => vm.ExpiryDateError)
            .BindVisibility(ExpiryDateButton, vm => vm.IsExpiryEnabled)
            .BindProperty(ExpiryTimeButton, nameof(MaterialDateButton.TimeOfDay), vm => vm.ExpiryTime, bindMode: BindingMode.TwoWay)
            .BindOneWay(ExpiryTimeButton, (v, time) => v.SetDateText($"{time:hh\\:mm}"), vm => vm.ExpiryTime)
            .BindOneWay(ExpiryTimeButton, (v, error) => v.Error = error, vm => vm.ExpiryTimeError)
            .BindVisibility(ExpiryTimeButton, vm => vm.IsExpiryEnabled);
    }
}
