/*
 * Hosts the copy app as a tabbed page. A static map ties each tab kind to its view model type for
 * the tabbed base class, and the tabs are added from a tab provider created per instance. Broker
 * configuration changes re-raise the help button's visibility together with its command's
 * can-execute. Invalidation of the shared-account value source re-raises the notice flag. Dispose
 * removes both subscriptions, then releases the value source and the tab provider before the base.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Help;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp;

/// <summary>
/// The copy app: strategy providers, the copying tab and the favourite strategy providers. The help button follows the current broker
/// configuration, and the shared-account notice follows the current account.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(CopyAppViewModel), typeof(ICopyAppViewModel))]
public class CopyAppViewModel : TabbedPageViewModel<CopyAppTabKind>, ICopyAppViewModel
{
    /// <summary>
    /// Static and shared by every instance; the base class receives it through
    /// TabKindToViewModelTypeDictionary.
    /// </summary>
    private static readonly Dictionary<CopyAppTabKind, Type> _tabKindToViewModelType = new()
    {
        [CopyAppTabKind.FilteredStrategyProviders] = typeof(IStrategyProvidersTabViewModel),
        [CopyAppTabKind.Copying] = typeof(ICopyingTabViewModel),
        [CopyAppTabKind.FavoriteStrategyProviders] = typeof(IFavoriteStrategyProvidersTabViewModel),
    };

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
    private readonly ICopyAppTabsProvider _tabsProvider;

    public CopyAppViewModel(
        Func<ICopyAppTabsProvider> copyAppTabsProviderFactory,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        ICurrentAccountIsSharedWithMeValueSource currentAccountIsSharedWithMeValueSource,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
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
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSource;

        // The help command is enabled exactly when the help button is visible, and both are
        // refreshed together by OnCurrentBrokerConfigurationChanged.
        ShowHelpCommand = navigationCommandFactory.Create(
            () => navigationService.Push(typeof(CopyHelpViewModel)),
            () => IsCopyHelpButtonVisible);

        // Both subscriptions are removed in Dispose.
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
        // Invalidated carries no value; the handler only re-raises the notice flag, whose getter
        // reads the source again.
        _currentAccountIsSharedWithMeValueSource.Invalidated += OnCurrentAccountSharingChanged;

        // Created after the subscriptions and owned here: this view model disposes the provider.
        _tabsProvider = copyAppTabsProviderFactory();
        AddTabs(_tabsProvider.Tabs);
    }

    public INavigationCommand ShowHelpCommand { get; }

    /// <summary>
    /// Null counts as not shared, so the notice stays hidden until the source reports true.
    /// </summary>
    public bool ShowNotAvailableForSharedAccounts => _currentAccountIsSharedWithMeValueSource.Value == true;

    /// <summary>
    /// A missing configuration hides the button just as a disabled flag does.
    /// </summary>
    public bool IsCopyHelpButtonVisible => _brokerConfigurationRepository.CurrentBrokerConfiguration?.IsCopyHelpButtonEnabled == true;

    /// <summary>
    /// Navigating to the copy app again only selects the requested tab.
    /// </summary>
    public override bool IsSecondInitializationAllowed => true;

    public override string Title => MobileStrings.CopyAppName;

    /// <summary>
    /// Returns the static map, so every instance uses the same tab-to-type mapping.
    /// </summary>
    protected override Dictionary<CopyAppTabKind, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

    private void OnCurrentBrokerConfigurationChanged()
    {
        RaisePropertyChanged(nameof(IsCopyHelpButtonVisible));
        ShowHelpCommand.RaiseCanExecuteChanged();
    }

    private void OnCurrentAccountSharingChanged()
    {
        RaisePropertyChanged(nameof(ShowNotAvailableForSharedAccounts));
    }

    public override void Dispose()
    {
        // Handlers are detached before the value source and tab provider are released, so no late
        // event reaches a disposed page.
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
        _currentAccountIsSharedWithMeValueSource.Invalidated -= OnCurrentAccountSharingChanged;
        _currentAccountIsSharedWithMeValueSource.DisposeIfDisposable();
        _tabsProvider.Dispose();
        base.Dispose();
    }
}
