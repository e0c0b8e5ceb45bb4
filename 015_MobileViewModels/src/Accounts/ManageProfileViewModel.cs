/*
 * Backs the manage-profile screen with five commands for notifications, credentials, the named
 * account identifier, sessions and deletion. Four of them come from the manage-account command
 * factory, and the delete command is injected directly. The view model disposes all five along
 * with itself.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.ManageAccount;

namespace Mobile.ViewModels.Accounts
{
    [Export(InstanceKind.PerDependency, ExportedTypes = new[] {typeof(ManageProfileViewModel), typeof(IManageProfileViewModel)})]
    public sealed class ManageProfileViewModel : ViewModel, IManageProfileViewModel
    {
        public ManageProfileViewModel(IManageAccountCommandFactory manageAccountCommandFactory, IDeleteAccountCommand deleteAccountCommand)
        {
            ManageCredentialsCommand = manageAccountCommandFactory.CreateManageCredentialsCommand();
            ManageCtidCommand = manageAccountCommandFactory.CreateManageCtidCommand();
            // The sessions command is created with a null argument, unlike the other factory
            // calls, which take none.
            ManageSessionsCommand = manageAccountCommandFactory.CreateManageSessionsCommand(null);
            DeleteAccountCommand = deleteAccountCommand;
            NotificationsCommand = manageAccountCommandFactory.CreateNotificationsCommand();
        }

        public IMobileCommand NotificationsCommand { get; }
        public IMobileCommand ManageCredentialsCommand { get; }
        public IMobileCommand ManageCtidCommand { get; }
        public IMobileCommand ManageSessionsCommand { get; }
        public IMobileCommand DeleteAccountCommand { get; }
        public string Title => MobileStrings.ManageProfile;
        public string AnalyticScreenId => "ManageAccounts";

        // The injected delete command is disposed here too, so it must not be shared with an owner
        // that outlives this view model.
        public override void Dispose()
        {
            ManageCredentialsCommand.Dispose();
            ManageCtidCommand.Dispose();
            ManageSessionsCommand.Dispose();
            NotificationsCommand.Dispose();
            DeleteAccountCommand.Dispose();

            base.Dispose();
        }
    }
}
