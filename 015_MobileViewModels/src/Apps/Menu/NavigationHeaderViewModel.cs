/*
 * Header at the top of the menu that builds and owns its child view models and commands. These are
 * a linked-accounts selector over all accounts, the current account details, an open-account
 * command, a manage-accounts navigation command and a troubleshooting click command. It decides
 * once, from build configuration, whether the account creation button is shown. Dispose disposes
 * all five owned objects. It is exported under both its interface and its concrete type.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Accounts.Current;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.Apps.Menu
{
    [Export(InstanceKind.Regular, typeof(INavigationHeaderViewModel), typeof(NavigationHeaderViewModel))]
    public class NavigationHeaderViewModel : ViewModel, INavigationHeaderViewModel
    {
        public NavigationHeaderViewModel(
            ILinkedAccountsSelectorViewModelFactory linkedAccountsSelectorViewModelFactory,
            Func<ICurrentCIdDetailsViewModel> currentCIdDetailsViewModelFactory,
            Func<ITroubleshootingClickCommand> troubleshootingClickCommandFactory,
            Func<IOpenAccountPageCommand> openAccountPageCommandFactory,
            IBuildConfiguration configuration,
            INavigationCommandFactory navigationCommandFactory)
        {
            // The selector is created with the AllAccounts filter rather than a narrower one.
            LinkedAccountsSelectorViewModel =
                linkedAccountsSelectorViewModelFactory.Create(AccountSelectorFilterType.AllAccounts);
            CurrentCIdDetailsViewModel = currentCIdDetailsViewModelFactory();
            OpenAccountCommand = openAccountPageCommandFactory();
            // Executing this command navigates to ManageProfileViewModel.
            ShowManageAccountsCommand = navigationCommandFactory.Create(typeof(ManageProfileViewModel));
            TroubleshootingClickCommand = troubleshootingClickCommandFactory();
            // Shown only for a Generic cross-broker build that isn't a prop trading broker; for
            // example, a Generic prop trading broker hides it. Computed once, so it doesn't follow
            // later configuration changes.
            IsAccountCreationButtonVisible = configuration.CrossBrokerType == CrossBrokerType.Generic
                                             && configuration.IsPropTradingBroker == false;
        }

        public ILinkedAccountsSelectorViewModel LinkedAccountsSelectorViewModel { get; }
        public ICurrentCIdDetailsViewModel CurrentCIdDetailsViewModel { get; }
        public INavigationCommand ShowManageAccountsCommand { get; }
        public ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
        public IOpenAccountPageCommand OpenAccountCommand { get; }
        public bool IsAccountCreationButtonVisible { get; }

        public override void Dispose()
        {
            // Every child is assigned in the constructor, so each is disposed without a null check
            // before the base disposal.
            ShowManageAccountsCommand.Dispose();
            OpenAccountCommand.Dispose();
            LinkedAccountsSelectorViewModel.Dispose();
            CurrentCIdDetailsViewModel.Dispose();
            TroubleshootingClickCommand.Dispose();

            base.Dispose();
        }
    }
}
