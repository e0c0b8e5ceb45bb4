/*
 * Shows a sign-in feed row. Text fields are bound to the item's title, time, application, device,
 * city and IP address, a map view is bound to its coordinate, and a button runs
 * ManageSessionsCommand. The button's caption is set once in Localize, not through a binding.
 */
using Android.Gms.Maps;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// Feed row of a sign-in: the application, device, city and address it came from, its time, its place on the map and
    /// the button that opens the sessions page.
    /// </summary>
    public class CtidLoginItemViewHolder : BaseRecyclerViewHolder<ICtidLoginItemViewModel>
    {
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.login_title_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);
        private TextView ApplicationTextView => FindViewById<TextView>(Resource.Id.application_text_view);
        private TextView DeviceTextView => FindViewById<TextView>(Resource.Id.device_text_view);
        private TextView CityTextView => FindViewById<TextView>(Resource.Id.city_text_view);
        private TextView IpAddressTextView => FindViewById<TextView>(Resource.Id.ip_address_text_view);
        /// <summary>
        /// A Google Maps MapView, which BindCoordinate below feeds from the item's Coordinate.
        /// </summary>
        private MapView MapView => FindViewById<MapView>(Resource.Id.map_view);
        private Button ManageSessionsButton => FindViewById<Button>(Resource.Id.manage_sessions_button);

        public CtidLoginItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ICtidLoginItemViewModel>, ICtidLoginItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The time text comes from SignInTimeViewModel.Value, so it follows that view model's
            // changes. The manage-sessions button is bound for both click and enabled state, so it
            // takes its enabled state from the command.
            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindText(TimeTextView, vm => vm.SignInTimeViewModel.Value)
                .BindText(ApplicationTextView, vm => vm.Application)
                .BindText(DeviceTextView, vm => vm.Device)
                .BindText(CityTextView, vm => vm.City)
                .BindText(IpAddressTextView, vm => vm.IpAddress)
                .BindCoordinate(MapView, vm => vm.Coordinate)
                .BindClickAndEnability(ManageSessionsButton, vm => vm.ManageSessionsCommand);
        }

        /// <summary>
        /// The button caption is static, so it is assigned here instead of bound.
        /// </summary>
        protected override void Localize(View view)
        {
            base.Localize(view);

            ManageSessionsButton.Text = MobileStrings.ManageSessions;
        }
    }
}
