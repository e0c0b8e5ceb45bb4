/*
 * Holds the search text and the search bar's visibility for the strategy provider tab. The filter
 * it exposes is built with a getter over the thread-safe text field, so it always reads the
 * current text without being rebuilt. Setting SearchText raises SearchTextChanged with the new
 * value. Visibility mirrors the search mode service's IsOn flag. Each SearchToggled event clears
 * the text and refreshes visibility. Dispose also switches search mode off.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersTabSearchViewModel))]
public class StrategyProvidersTabSearchViewModel : ViewModel, IStrategyProvidersTabSearchViewModel
{
    private readonly ICalculatedField<bool> _isSearchVisible;
    private readonly IThreadSafeField<string> _searchText;
    private readonly IStrategySearchModeService _strategySearchModeService;

    public StrategyProvidersTabSearchViewModel(IStrategySearchModeService strategySearchModeService,
        IMobileRelayCommandFactory mobileRelayCommandFactory, Func<Func<string>, IStrategiesFilter> strategiesFilterFactory)
    {
        _strategySearchModeService = strategySearchModeService;
        // OnSearchTextChanged is passed as the field's change callback, which forwards the text to
        // SearchTextChanged.
        _searchText = ThreadSafeFields.CreateMutable<string>(this, OnSearchTextChanged);
        _isSearchVisible = CalculatedFields.CreateCalculatedField(this,
            nameof(IsSearchVisible), () => _strategySearchModeService.IsOn);

        // The filter gets a function rather than a string, so later edits to SearchText affect
        // filtering without creating a new filter.
        Filter = strategiesFilterFactory.Invoke(() => _searchText.Get());

        HideFilterCommand = mobileRelayCommandFactory.Create(HideFilter);

        _strategySearchModeService.SearchToggled += OnSearchToggled;
    }

    public IMobileCommand HideFilterCommand { get; }

    public bool IsSearchVisible => _isSearchVisible.Value;

    public string SearchText
    {
        get => _searchText.Get();
        set => _searchText.Set(value);
    }

    public IRepositoryItemsFilter<IStrategyProvider> Filter { get; }

    public event Action<string>? SearchTextChanged;

    private void OnSearchTextChanged() => SearchTextChanged.Raise(SearchText);

    private void OnSearchToggled()
    {
        // Clearing the text on every toggle means a search reopened later starts empty.
        SearchText = string.Empty;
        _isSearchVisible.Refresh();
    }

    private void HideFilter()
    {
        // Visibility is refreshed here explicitly, without waiting for any SearchToggled event.
        _strategySearchModeService.IsOn = false;
        _isSearchVisible.Refresh();
    }

    public override void Dispose()
    {
        _strategySearchModeService.SearchToggled -= OnSearchToggled;

        // Switches search mode off so it does not stay on after this view model is gone.
        _strategySearchModeService.IsOn = false;

        _searchText.Dispose();
        HideFilterCommand.Dispose();

        base.Dispose();
    }
}
