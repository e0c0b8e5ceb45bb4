using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts;

namespace Mobile.Droid.miriNex.Views.Account.ManageProfile
{
    /// <summary>
    /// The profile page of the drawer header: one row per page of the account server (profile, credentials,
    /// sessions, notifications), each running its command. Account deletion is offered only by broker OAuth builds,
    /// whose command this build cannot run, so it has no row.
    /// </summary>
    public sealed class ManageProfileView : BaseFullScreenFragment<ManageProfileViewModel>
    {
        protected override int LayoutId => Resource.Layout.ManageProfileView;

        private TextView ProfileText => FindViewById<TextView>(Resource.Id.manageProfile_profile);
        private TextView CredentialsText => FindViewById<TextView>(Resource.Id.manageProfile_credentials);
        private TextView SessionsText => FindViewById<TextView>(Resource.Id.manageProfile_sessions);
        private TextView NotificationsText => FindViewById<TextView>(Resource.Id.manageProfile_notifications);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ManageProfileViewModel>, ManageProfileViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);
            bindingSet.BindClickAndEnability(ProfileText, vm => vm.ManageCtidCommand)
                .BindClickAndEnability(CredentialsText, vm => vm.ManageCredentialsCommand)
                .BindClickAndEnability(SessionsText, vm => vm.ManageSessionsCommand)
                .BindClickAndEnability(NotificationsText, vm => vm.NotificationsCommand);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            ProfileText.Text = MobileStrings.Profile;
            CredentialsText.Text = MobileStrings.Credentials;
            SessionsText.Text = MobileStrings.ManageSessions;
            NotificationsText.Text = MobileStrings.Notifications;
        }
    }
}
