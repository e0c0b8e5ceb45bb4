/*
 * Builds the fixed set of tabs for a strategy provider's details screen and hands them to the
 * active-tab registry. Every tab is created once in the constructor from injected factories, each
 * fed the shared IStrategyProviderContext, and is exposed through the Tabs array. The positions
 * and history tabs receive delegates rather than loaders, so those tabs decide when their loaders
 * are created. Dispose passes the same array back to the registry, which unregisters and disposes
 * every tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Apps.CopyApp.Positions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

[Export(InstanceKind.Singleton, typeof(IStrategyProviderDetailsTabsProvider))]
public class StrategyProviderDetailsTabsProvider : IStrategyProviderDetailsTabsProvider
{
    private readonly IActiveTabViewModelRegistry _activeTabViewModelRegistry;
    /// <summary>
    /// Builds the positions tab from a delegate that produces its position loader and a delegate
    /// that produces its toolbar items.
    /// </summary>
    private readonly Func<Func<ICopyPositionLoader>, Func<IReadOnlyCollection<IToolbarItemViewModel>>, ICopyPositionsTabViewModel> _copyPositionsTabViewModelFactory;
    private readonly ICopyStrategyProviderPositionLoaderFactory _copyStrategyProviderPositionLoaderFactory;
    private readonly ICopyStrategyProviderDealsLoaderFactory _dealsLoaderFactory;

    /// <summary>
    /// Builds the history tab from the provider details, a deals-loader delegate and a delegate for
    /// its toolbar-items provider.
    /// </summary>
    private readonly Func<IStrategyProviderDetails, Func<ICopyDealsLoader>, Func<ICopyDealsHistoryTabViewModelToolbarItemsProvider>, ICopyDealsHistoryTabViewModel>
        _historyTabViewModelFactory;

    private readonly Func<IStrategyDetailsHistoryTabViewModelToolbarItemsProvider>
        _historyTabViewModelToolbarItemsProviderFactory;

    private readonly IStrategyProviderContext _strategyProviderContext;

    private readonly Func<IStrategyProviderContext, IStrategyProviderDescriptionTabViewModel> _strategyProviderDescriptionTabViewModelFactory;
    private readonly Func<IStrategyProviderContext, IStrategyProviderOverviewTabViewModel> _strategyProviderOverviewTabViewModelFactory;
    private readonly Func<IStrategyProviderContext, IStrategyProvidersAddToFavoritesToolbarItemViewModel> _strategyProvidersAddToFavoritesToolbarItemViewModelFactory;

    public StrategyProviderDetailsTabsProvider(IStrategyProviderContext strategyProviderContext,
        IActiveTabViewModelRegistry activeTabViewModelRegistry,
        Func<IStrategyProviderContext, IStrategyProviderOverviewTabViewModel> strategyProviderOverviewTabViewModelFactory,
        Func<IStrategyProviderContext, IStrategyProviderDescriptionTabViewModel> strategyProviderDescriptionTabViewModelFactory,
        Func<Func<ICopyPositionLoader>, Func<IReadOnlyCollection<IToolbarItemViewModel>>, ICopyPositionsTabViewModel> copyPositionsTabViewModelFactory,
        ICopyStrategyProviderDealsLoaderFactory dealsLoaderFactory,
        Func<IStrategyProviderDetails, Func<ICopyDealsLoader>, Func<ICopyDealsHistoryTabViewModelToolbarItemsProvider>, ICopyDealsHistoryTabViewModel> historyTabViewModelFactory,
        ICopyStrategyProviderPositionLoaderFactory copyStrategyProviderPositionLoaderFactory,
        Func<IStrategyDetailsHistoryTabViewModelToolbarItemsProvider> historyTabViewModelToolbarItemsProviderFactory,
        Func<IStrategyProviderContext, IStrategyProvidersAddToFavoritesToolbarItemViewModel> strategyProvidersAddToFavoritesToolbarItemViewModelFactory)
    {
        _strategyProviderContext = strategyProviderContext;
        _activeTabViewModelRegistry = activeTabViewModelRegistry;
        _strategyProviderOverviewTabViewModelFactory = strategyProviderOverviewTabViewModelFactory;
        _strategyProviderDescriptionTabViewModelFactory = strategyProviderDescriptionTabViewModelFactory;
        _copyPositionsTabViewModelFactory = copyPositionsTabViewModelFactory;
        _dealsLoaderFactory = dealsLoaderFactory;
        _historyTabViewModelFactory = historyTabViewModelFactory;
        _copyStrategyProviderPositionLoaderFactory = copyStrategyProviderPositionLoaderFactory;
        _historyTabViewModelToolbarItemsProviderFactory = historyTabViewModelToolbarItemsProviderFactory;
        _strategyProvidersAddToFavoritesToolbarItemViewModelFactory = strategyProvidersAddToFavoritesToolbarItemViewModelFactory;

        // ToArray runs the iterator exactly once, so each factory is called a single time;
        // enumerating CreateTabs again would build a fresh, unregistered set of view models.
        // Registration comes after, so the registry holds the same instances that Dispose later
        // releases.
        Tabs = CreateTabs().ToArray();
        _activeTabViewModelRegistry.RegisterAll(Tabs);
    }

    public ITabViewModel[] Tabs { get; }

    /// <summary>
    /// Yields tabs in display order: overview, then description when present, then positions, then
    /// history. A provider with no Details, no Description, or a Description for which HasChars is
    /// false gets three tabs; otherwise it gets four.
    /// </summary>
    private IEnumerable<ITabViewModel> CreateTabs()
    {
        yield return _strategyProviderOverviewTabViewModelFactory.Invoke(_strategyProviderContext);

        // The null-conditional chain gives null when Details or Description is missing, and the
        // comparison with true treats that as having no description.
        if (_strategyProviderContext.StrategyProvider.Details?.Description?.HasChars() == true)
            yield return _strategyProviderDescriptionTabViewModelFactory.Invoke(_strategyProviderContext);

        // The loader lambda reads the provider Id only when the tab invokes it, and the toolbar
        // delegate returns a one-element array with a new add-to-favorites item on each call.
        yield return _copyPositionsTabViewModelFactory.Invoke(() => _copyStrategyProviderPositionLoaderFactory.Create(_strategyProviderContext.StrategyProvider.Id),
            () => new[] { _strategyProvidersAddToFavoritesToolbarItemViewModelFactory.Invoke(_strategyProviderContext) });

        // Unlike the description check above, Details goes through NotNull() here, so this tab is
        // built on the assumption that Details is present. The toolbar-items factory is passed as
        // is, for the history tab to invoke.
        yield return _historyTabViewModelFactory.Invoke(_strategyProviderContext.StrategyProvider.Details.NotNull(), () => _dealsLoaderFactory.Create(_strategyProviderContext.StrategyProvider),
            _historyTabViewModelToolbarItemsProviderFactory);
    }

    #region IDisposable

    public void Dispose()
    {
        // The registry both unregisters and disposes, so this class disposes the tabs nowhere
        // else.
        _activeTabViewModelRegistry.UnregisterAndDisposeAll(Tabs);
    }

    #endregion
}
