/*
 * A singleton factory that builds a new tabs provider on each request. It passes along the
 * registry and the tab factories it received when it was constructed.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Apps.FundsManagementApp.Deposit;
using Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

[Export(InstanceKind.Singleton, typeof(IFundsManagementTabsProviderFactory))]
public sealed class FundsManagementTabsProviderFactory : IFundsManagementTabsProviderFactory
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;
    /// <summary>
    /// This field is typed as a factory of the concrete deposit view model. It is still accepted
    /// where a deposit-interface factory is expected, because Func is covariant in its result.
    /// </summary>
    private readonly Func<DepositTabViewModel> _depositTabViewModelFactory;
    private readonly Func<IWithdrawalTabViewModel> _withdrawalTabViewModelFactory;

    public FundsManagementTabsProviderFactory(IActiveTabViewModelRegistry activeTabViewModelRegistry,
        Func<DepositTabViewModel> depositTabViewModelFactory, Func<IWithdrawalTabViewModel> withdrawalTabViewModelFactory)
    {
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        _depositTabViewModelFactory = depositTabViewModelFactory;
        _withdrawalTabViewModelFactory = withdrawalTabViewModelFactory;
    }

    /// <summary>
    /// Each call yields a separate provider with freshly created tabs. The caller owns that
    /// provider and must dispose it to unregister those tabs.
    /// </summary>
    public IFundsManagementTabsProvider Create(FundsManagementTabsSet fundsManagementTabsSet)
    {
        return new FundsManagementTabsProvider(_activeTabViewModelRegistry, _depositTabViewModelFactory,
            _withdrawalTabViewModelFactory, fundsManagementTabsSet);
    }
}
