/*
 * A generic alert row holder that binds the title and a two-way e-mail switch. The switch's
 * enabled state comes from an overridable expression. A virtual flag lets subclasses show the push
 * switch. This base hides the push switch with Gone, so it takes no space in the row.
 */
using System;
using System.Linq.Expressions;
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
    /// An alert row with its title and e-mail switch; the push switch is hidden.
    /// </summary>
    public class EmailAlertItemViewHolder<TViewModel> : BaseRecyclerViewHolder<TViewModel>
        where TViewModel : class, IEmailAlertViewModel
    {
        public EmailAlertItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected TextView TitleTextView => FindViewById<TextView>(Resource.Id.alertItem_title);

        protected SwitchMaterial EmailSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertItem_emailSwitch);

        protected SwitchMaterial PushSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertItem_pushSwitch);

        /// <summary>
        /// Read once, each time the bindings are created; false here removes the push switch from
        /// the layout.
        /// </summary>
        protected virtual bool ShowsPushSwitch => false;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Set directly rather than bound, so it depends only on the holder type, not on the
            // row's data.
            PushSwitch.Visibility = ShowsPushSwitch ? ViewStates.Visible : ViewStates.Gone;

            bindingSet
                .BindText(TitleTextView, vm => vm.Title)
                .BindChecked(EmailSwitch, vm => vm.IsEmailNotificationsEnabled, BindingMode.TwoWay)
                .BindProperty(EmailSwitch, v => v.Enabled, IsEmailSwitchEnabled, BindingMode.OneWay);
        }

        /// <summary>
        /// When the e-mail switch can be changed.
        /// </summary>
        protected virtual Expression<Func<TViewModel, bool>> IsEmailSwitchEnabled => vm => vm.IsEnabled;
    }
}
