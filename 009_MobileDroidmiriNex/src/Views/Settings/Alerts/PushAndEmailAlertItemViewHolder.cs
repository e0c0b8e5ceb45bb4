using System;
using System.Linq.Expressions;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    /// <summary>
    /// An alert row with both switches. The e-mail switch can be changed only when the view model
    /// allows it (a confirmed e-mail, an account not shared with the user).
    /// </summary>
    public class PushAndEmailAlertItemViewHolder<TViewModel> : EmailAlertItemViewHolder<TViewModel>
        where TViewModel : class, IPushAndEmailAlertViewModel
    {
        public PushAndEmailAlertItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override bool ShowsPushSwitch => true;

        protected override Expression<Func<TViewModel, bool>> IsEmailSwitchEnabled => vm => vm.IsEmailNotificationsEnabledChangeable;

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet
                .BindChecked(PushSwitch, vm => vm.IsPushNotificationsEnabled, BindingMode.TwoWay)
                .BindProperty(PushSwitch, v => v.Enabled, vm => vm.IsEnabled, BindingMode.OneWay);
        }
    }
}
