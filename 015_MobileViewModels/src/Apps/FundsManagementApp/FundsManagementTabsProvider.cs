/*
 * Builds the fixed array of tab view models for one funds management screen from the requested tab
 * set, and ties their lifetime to the active-tab registry. The constructor calls the deposit
 * factory, the withdrawal factory or both, once for each tab it includes. It then registers every
 * created tab, and Dispose unregisters and disposes that same array. Tabs never changes after
 * construction, so one provider always exposes the same tab objects.
 */
using System;
using Mobile.ViewModels.Apps.FundsManagementApp.Deposit;
using Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

public sealed class FundsManagementTabsProvider : IFundsManagementTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;

    public FundsManagementTabsProvider(IActiveTabViewModelRegistry activeTabViewModelRegistry,
        Func<IDepositTabViewModel> depositTabViewModelFactory, Func<IWithdrawalTabViewModel> withdrawalTabViewModelFactory,
        FundsManagementTabsSet fundsManagementTabsSet)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;

        // For Both, the deposit tab is created first and sits at index 0, with withdrawal at index
        // 1.
        switch (fundsManagementTabsSet)
        {
            case FundsManagementTabsSet.Deposits:
            {
                Tabs = new ITabViewModel[] { depositTabViewModelFactory() };
                break;
            }
            case FundsManagementTabsSet.Withdrawal:
            {
                Tabs = new ITabViewModel[] { withdrawalTabViewModelFactory() };
                break;
            }
            case FundsManagementTabsSet.Both:
            {
                Tabs = new ITabViewModel[] { depositTabViewModelFactory(), withdrawalTabViewModelFactory() };
                break;
            }
            default:
            {
                // A value outside the three named sets, such as a cast integer, fails here before
                // any tab is created or registered.
                throw new ArgumentOutOfRangeException(nameof(fundsManagementTabsSet), fundsManagementTabsSet, null);
            }
        }

        // Since this special tab's creation is bypassed that know about ITabViewModelWithActiveState interface,
        // we need to register the tabs via this provider
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    public void Dispose()
    {
        // Releases the tabs registered in the constructor, and this is the only place the provider
        // disposes them.
        _activeTabViewModelRegistry.UnregisterAndDisposeAll<ITabViewModel>(Tabs);
    }
}
