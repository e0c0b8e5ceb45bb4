/*
 * Shows the strategy providers the repository has loaded, narrowed by the search view model's
 * filter, as list item view models. It adds a load-more command and derived IsLoading and
 * IsListEmpty flags. Data flows from the repository to the searched collection and then to the
 * view-model collection. Repository events refresh the flags and the command state, and a search
 * text change re-filters the middle collection before refreshing the flags. The search and footer
 * view models are injected but disposed here, along with everything built in the constructor.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Core.Binding.Core;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

/// <summary>
/// The filtered strategy providers: the repository loads them as the filter settings and sorting say, the search text
/// narrows them here, and the toolbar offers search and the menu of filter, sort and view mode.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStrategyProvidersTabViewModel))]
public sealed class StrategyProvidersTabViewModel : TabViewModel, IStrategyProvidersTabViewModel
{
    private readonly IFilteredStrategyProviderRepository _repository;
    private readonly IFilteredRepositoryItemsCollection<IStrategyProvider> _searchedStrategyProviders;
    private readonly ICalculatedField<bool> _isLoading;
    private readonly ICalculatedField<bool> _isListEmpty;
    private readonly IToolbarItemViewModel[] _toolbarItems;

    public StrategyProvidersTabViewModel(IFilteredStrategyProviderRepository repository,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IStrategyProvider, bool, IStrategyProviderListItemViewModel> listItemViewModelFactory,
        IStrategyProvidersTabSearchViewModel searchViewModel,
        IStrategyProvidersTabFooterViewModel footerViewModel,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        Func<IStrategyProvidersSearchToolbarItemViewModel> searchToolbarItemFactory,
        Func<IStrategyProvidersToolbarMenuItemViewModel> toolbarMenuItemFactory)
    {
        _repository = repository;
        SearchViewModel = searchViewModel;
        FooterViewModel = footerViewModel;
        // This is the middle stage: only providers that pass the search filter get through, and it
        // is re-filtered explicitly in OnSearchTextChanged.
        _searchedStrategyProviders = filteredRepositoryItemsCollectionFactory.Create(repository.StrategyProviders, searchViewModel.Filter);
        StrategyProviders = viewModelCollectionFactory.Create(_searchedStrategyProviders, provider => listItemViewModelFactory(provider, false));
        // Passes default, so a load is never cancelled from here; can-execute follows the
        // repository's CanLoadMore.
        LoadMoreCommand = asyncMobileRelayCommandFactory.Create(() => _repository.LoadMoreAsync(default), () => _repository.CanLoadMore);
        _toolbarItems = [searchToolbarItemFactory(), toolbarMenuItemFactory()];
        _isLoading = CalculatedFields.CreateCalculatedField(this, nameof(IsLoading), () => _repository.IsLoading);
        // Counts the searched items, not the repository's, so a search that matches nothing shows
        // the empty state even when providers are loaded.
        _isListEmpty = CalculatedFields.CreateCalculatedField(this, nameof(IsListEmpty), () => !_repository.IsLoading && StrategyProviders.Count == 0);

        _repository.IsLoadingChanged += Refresh;
        // Without this, the load-more button would keep its old enabled state after the
        // repository's CanLoadMore changes.
        _repository.CanLoadMoreChanged += LoadMoreCommand.RaiseCanExecuteChanged;
        _repository.StrategyProviders.Changed += Refresh;
        SearchViewModel.SearchTextChanged += OnSearchTextChanged;
    }

    public IViewModelCollection<IStrategyProviderListItemViewModel> StrategyProviders { get; }

    public IStrategyProvidersTabSearchViewModel SearchViewModel { get; }

    public IStrategyProvidersTabFooterViewModel FooterViewModel { get; }

    public IMobileCommand LoadMoreCommand { get; }

    public bool IsLoading => _isLoading.Value;

    public bool IsListEmpty => _isListEmpty.Value;

    public override string Title => MobileStrings.Strategies;

    public override string AnalyticScreenId => AnalyticScreen.FilteredStrategyProviders;

    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => _toolbarItems;

    private void OnSearchTextChanged(string searchText)
    {
        // The filtered collection is refreshed first, so Count is already current when Refresh
        // recomputes IsListEmpty. The other order would show the empty state of the previous
        // search.
        _searchedStrategyProviders.Refresh();
        Refresh();
    }

    private void Refresh()
    {
        _isLoading.Refresh();
        _isListEmpty.Refresh();
    }

    public override void Dispose()
    {
        // Handlers are removed before anything is disposed. Each wrapper is then disposed before
        // the collection it reads from: view models first, then searched providers.
        _repository.IsLoadingChanged -= Refresh;
        _repository.CanLoadMoreChanged -= LoadMoreCommand.RaiseCanExecuteChanged;
        _repository.StrategyProviders.Changed -= Refresh;
        SearchViewModel.SearchTextChanged -= OnSearchTextChanged;
        StrategyProviders.Dispose();
        _searchedStrategyProviders.Dispose();
        foreach (var item in _toolbarItems) item.Dispose();
        LoadMoreCommand.Dispose();
        SearchViewModel.Dispose();
        FooterViewModel.Dispose();
        base.Dispose();
    }
}
