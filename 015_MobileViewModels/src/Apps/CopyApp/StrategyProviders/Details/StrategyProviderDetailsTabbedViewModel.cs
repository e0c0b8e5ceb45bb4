/*
 * The page keeps little state of its own: a context and a tabs provider that exist only after
 * InitializeAsync succeeds, and a disposed flag. InitializeAsync checks cancellation and disposal
 * after every await, because the page can be closed while it waits. Only once the provider and its
 * details are in hand does it build the context, create the tabs and raise the changed properties.
 * ReleaseStrategyProvider undoes that setup, and Dispose calls it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;
using Mobile.ViewModels.Apps.CopyApp.Positions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The details page of one strategy provider. Initialization waits for the strategy provider
/// repository, loads the provider by id (from the shared cache or the server), stores an invite link
/// passed with the parameters on it, and then adds the tabs of a StrategyProviderDetailsTabsProvider
/// built over that provider's context. A provider that cannot be loaded closes the page.
/// </summary>
[Export(InstanceKind.Transient, typeof(StrategyProviderDetailsTabbedViewModel), typeof(IStrategyProviderDetailsTabbedViewModel))]
public class StrategyProviderDetailsTabbedViewModel
    : TabbedPageViewModel<StrategyProviderDetailsTabbedViewModelParameters, StrategyProviderDetailsTabKind>, IStrategyProviderDetailsTabbedViewModel
{
    /// <summary>
    /// Maps each tab kind to the interface its tab view model implements; the base reads it through
    /// TabKindToViewModelTypeDictionary.
    /// </summary>
    private static readonly Dictionary<StrategyProviderDetailsTabKind, Type> _tabKindToViewModelType = new()
    {
        [StrategyProviderDetailsTabKind.Overview] = typeof(IStrategyProviderOverviewTabViewModel),
        [StrategyProviderDetailsTabKind.Description] = typeof(IStrategyProviderDescriptionTabViewModel),
        [StrategyProviderDetailsTabKind.Positions] = typeof(ICopyPositionsTabViewModel),
        [StrategyProviderDetailsTabKind.History] = typeof(ICopyDealsHistoryTabViewModel),
    };

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(StrategyProviderDetailsTabbedViewModel));

    private readonly INavigationService _navigationService;
    private readonly IFilteredStrategyProviderRepository _strategyProviderRepository;
    private readonly Func<IStrategyProviderContext, IStrategyProviderDetailsTabsProvider> _tabsProviderFactory;

    /// <summary>
    /// Null until InitializeAsync succeeds and again after ReleaseStrategyProvider;
    /// StrategyProvider and Title read through it with null checks.
    /// </summary>
    private StrategyProviderContext _strategyProviderContext;
    private IStrategyProviderDetailsTabsProvider _tabsProvider;
    /// <summary>
    /// Checked after each await in InitializeAsync, so a page disposed mid-load stops instead of
    /// building tabs.
    /// </summary>
    private bool _isDisposed;

    public StrategyProviderDetailsTabbedViewModel(
        IFilteredStrategyProviderRepository strategyProviderRepository,
        Func<IStrategyProviderContext, IStrategyProviderDetailsTabsProvider> tabsProviderFactory,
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
        _strategyProviderRepository = strategyProviderRepository;
        _tabsProviderFactory = tabsProviderFactory;
        _navigationService = navigationService;
    }

    /// <summary>
    /// Null before loading finishes, after a failed load and after disposal.
    /// </summary>
    public IStrategyProvider StrategyProvider => _strategyProviderContext?.StrategyProvider;

    public override string Title => StrategyProvider?.Name;

    protected override Dictionary<StrategyProviderDetailsTabKind, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

    protected override async Task InitializeAsync(StrategyProviderDetailsTabbedViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        // The base stores the desired tab kind first; AddTabs below applies it once the tabs exist.
        await base.InitializeAsync(parameters, cancellationToken);

        // The token can be canceled during any await, so it is checked again after each later one.
        if (cancellationToken.IsCanceled)
            return;

        // HandleCancellation wraps the wait; whether it was canceled is read from the token in the
        // next check.
        await _strategyProviderRepository.ReadyAsync(cancellationToken).HandleCancellation();

        if (cancellationToken.IsCanceled || _isDisposed)
            return;

        // The repository takes the System.Threading form of the public token.
        var result = await _strategyProviderRepository
                           .GetStrategyProviderOrNullAsync(parameters.StrategyId, cancellationToken.SystemThreadingToken)
                           .HandleCancellation();

        if (cancellationToken.IsCanceled || _isDisposed)
            return;

        // A null result and a failed result both become a null provider, and so lead to the page
        // closing below.
        var strategyProvider = result != null && result.IsSuccess ? result.Value : null;

        // The history tab needs the provider's details, so a provider without them cannot be shown.
        if (strategyProvider?.Details == null)
        {
            // Nothing has been created yet on this path, so there is no context or tabs provider
            // to release.
            _logger.Warn($"Strategy provider {parameters.StrategyId} could not be loaded, closing its details page.");
            _navigationService.TryDisposeAndClose(this);
            return;
        }

        // A provider keeps its existing invite parameters when the request carries none.
        if (parameters.InviteLinkParameters != null)
            strategyProvider.InviteLinkParameters = parameters.InviteLinkParameters;

        _strategyProviderContext = new StrategyProviderContext(strategyProvider);
        // Only the title is re-raised here on updates; the tabs receive the same context and
        // subscribe to it themselves where they need to.
        _strategyProviderContext.StrategyProviderUpdated += OnStrategyProviderUpdated;
        _tabsProvider = _tabsProviderFactory(_strategyProviderContext);

        AddTabs(_tabsProvider.Tabs);

        // A desired tab that this provider does not have (no description) leaves nothing selected;
        // fall back to the first tab then.
        if (SelectedTabViewModel == null && _tabsProvider.Tabs.Length > 0)
            SetSelectedTab(_tabsProvider.Tabs[0].GetType());

        // Both read as null until the context was set, so bindings must fetch them again now.
        RaisePropertyChanged(nameof(StrategyProvider));
        RaisePropertyChanged(nameof(Title));
    }

    private void OnStrategyProviderUpdated()
    {
        RaisePropertyChanged(nameof(Title));
    }

    /// <summary>
    /// The handler is removed before the context is disposed. Nulling the fields makes a second
    /// call do nothing.
    /// </summary>
    private void ReleaseStrategyProvider()
    {
        if (_strategyProviderContext != null)
        {
            _strategyProviderContext.StrategyProviderUpdated -= OnStrategyProviderUpdated;
            _strategyProviderContext.Dispose();
            _strategyProviderContext = null;
        }

        _tabsProvider?.Dispose();
        _tabsProvider = null;
    }

    public override void Dispose()
    {
        // Setting the flag before the release means a pending InitializeAsync sees it after its
        // next await and creates no new context.
        _isDisposed = true;
        ReleaseStrategyProvider();
        base.Dispose();
    }
}
