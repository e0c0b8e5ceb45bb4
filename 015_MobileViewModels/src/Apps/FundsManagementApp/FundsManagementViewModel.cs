/*
 * Builds a tabbed page with a deposit tab and a withdrawal tab. The constructor asks the factory
 * for a provider that covers both tab sets and hands its tabs to the base class. The base class
 * reads the static kind-to-type map when it needs the tab view model type for a tab kind. The page
 * owns the provider and disposes it before the base is disposed.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.FundsManagementApp.Deposit;
using Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// The funds management app. It shows the deposit and the withdrawal tab (deposit first) and opens
/// on the tab the parameters ask for; the tabs provider it creates is disposed with it.
/// </summary>
[Export(InstanceKind.Transient, typeof(FundsManagementViewModel), typeof(IFundsManagementViewModel))]
public class FundsManagementViewModel : TabbedPageViewModel<FundsManagementViewModelParameters, FundsManagementTabKind>, IFundsManagementViewModel
{
    /// <summary>
    /// Maps each tab kind to the interface type of its tab view model. The map is static and never
    /// changed here, so all instances share it.
    /// </summary>
    private static readonly Dictionary<FundsManagementTabKind, Type> _tabKindToViewModelType = new()
    {
        [FundsManagementTabKind.Deposits] = typeof(IDepositTabViewModel),
        [FundsManagementTabKind.Withdrawal] = typeof(IWithdrawalTabViewModel),
    };

    private readonly IFundsManagementTabsProvider _tabsProvider;

    public FundsManagementViewModel(
        IFundsManagementTabsProviderFactory fundsManagementTabsProviderFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        IScreenAnalyticService screenAnalyticService,
        ICurrentCultureService currentCultureService,
        IValidationAdapterFactory validationAdapterFactory)
        : base(
            mainThreadDispatcher,
            privateCancellationTokenFactory,
            fluidOnBoardingRibbonViewModelFactory,
            screenAnalyticService,
            currentCultureService,
            validationAdapterFactory)
    {
        // The provider is created once per page. Both asks the factory for the deposit and
        // withdrawal tabs together.
        _tabsProvider = fundsManagementTabsProviderFactory.Create(FundsManagementTabsSet.Both);
        AddTabs(_tabsProvider.Tabs);
    }

    /// <summary>
    /// Opening funds management again only selects the requested tab.
    /// </summary>
    public override bool IsSecondInitializationAllowed => true;

    public override string Title => MobileStrings.DepositAppName;

    protected override Dictionary<FundsManagementTabKind, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

    public override void Dispose()
    {
        // The provider is disposed first, then the base. The provider was created in the
        // constructor, so this page owns it.
        _tabsProvider.Dispose();
        base.Dispose();
    }
}
