/*
 * Binds the maintenance message and the three countdown parts to text views, padding each part to
 * at least two digits.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.MaintenanceMode;

namespace Mobile.Droid.miriNex.Views.MaintenanceMode
{
    /// <summary>
    /// The maintenance notice: its message and the time left until the announced end (hours, minutes, seconds).
    /// </summary>
    public class MaintenanceModeView : BaseFullScreenFragment<IMaintenanceModeViewModel>
    {
        protected override int LayoutId => Resource.Layout.MaintenanceModeView;
        /// <summary>
        /// Found through the fragment's root View, so each one is null until that view has been
        /// created.
        /// </summary>
        private TextView MessageText => View?.FindViewById<TextView>(Resource.Id.maintenance_message_text);
        private TextView HourText => View?.FindViewById<TextView>(Resource.Id.maintenance_hour_text);
        private TextView MinuteText => View?.FindViewById<TextView>(Resource.Id.maintenance_minute_text);
        private TextView SecondText => View?.FindViewById<TextView>(Resource.Id.maintenance_second_text);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IMaintenanceModeViewModel>, IMaintenanceModeViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The 00 format pads to two digits, so 7 minutes shows as 07, while a value of 100 or
            // more keeps all its digits.
            bindingSet
                .BindText(MessageText, vm => vm.MaintenanceMessage)
                .BindText(HourText, vm => vm.Hour, hour => hour.ToString("00"))
                .BindText(MinuteText, vm => vm.Minute, minute => minute.ToString("00"))
                .BindText(SecondText, vm => vm.Second, second => second.ToString("00"));
        }
    }
}
