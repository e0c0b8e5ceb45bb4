/*
 * An alert row holder that binds the title and a two-way push switch, enabled by the item's
 * IsEnabled flag. The e-mail switch of the shared row layout is made invisible.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    /// <summary>
    /// An alert row with its title and push switch only (the daily account status).
    /// </summary>
    public class PushAlertItemViewHolder<TViewModel> : BaseRecyclerViewHolder<TViewModel>
        where TViewModel : class, IPushAndEmailAlertViewModel
    {
        public PushAlertItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.alertItem_title);

        private SwitchMaterial EmailSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertItem_emailSwitch);

        private SwitchMaterial PushSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertItem_pushSwitch);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Invisible, unlike Gone, still reserves the e-mail switch's space in the row layout.
            EmailSwitch.Visibility = ViewStates.Invisible;

            bindingSet
                .BindText(TitleTextView, vm => vm.Title)
                .BindChecked(PushSwitch, vm => vm.IsPushNotificationsEnabled, BindingMode.TwoWay)
                .BindProperty(PushSwitch, v => v.Enabled, vm => vm.IsEnabled, BindingMode.OneWay);
        }
    }
}
