/*
 * Turns the repository's favourite strategy providers into list item view models and exposes two
 * derived flags, IsLoading and IsListEmpty, for the view. Both flags are calculated fields, and
 * Refresh recomputes them together whenever the repository's loading state or its provider
 * collection changes. The item collection and both subscriptions are owned here and released in
 * Dispose.
 */
using System;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

/// <summary>
/// The favourite strategy providers as list items (on the favourites list): the repository loads them and follows the
/// server's marked and unmarked events, so a strategy starred here or elsewhere joins the list and an unstarred one leaves it.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFavoriteStrategyProvidersTabViewModel))]
public sealed class FavoriteStrategyProvidersTabViewModel : TabViewModel, IFavoriteStrategyProvidersTabViewModel
{
    private readonly IFavoriteStrategyProviderRepository _repository;
    private readonly ICalculatedField<bool> _isLoading;
    private readonly ICalculatedField<bool> _isListEmpty;

    public FavoriteStrategyProvidersTabViewModel(IFavoriteStrategyProviderRepository repository,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IStrategyProvider, bool, IStrategyProviderListItemViewModel> listItemViewModelFactory)
    {
        _repository = repository;
        // Each item is built with the factory flag set to true, where the strategies tab passes
        // false.
        StrategyProviders = viewModelCollectionFactory.Create(repository.StrategyProviders, provider => listItemViewModelFactory(provider, true));
        _isLoading = CalculatedFields.CreateCalculatedField(this, nameof(IsLoading), () => _repository.IsLoading);
        // Reads false while loading, so the empty state does not show during a load: loading with
        // 0 items gives false, loaded with 0 items gives true, and loaded with 3 items gives
        // false.
        _isListEmpty = CalculatedFields.CreateCalculatedField(this, nameof(IsListEmpty), () => !_repository.IsLoading && StrategyProviders.Count == 0);

        // Either event can change either flag, so both events go to the same Refresh.
        _repository.IsLoadingChanged += Refresh;
        _repository.StrategyProviders.Changed += Refresh;
    }

    public IViewModelCollection<IStrategyProviderListItemViewModel> StrategyProviders { get; }

    public bool IsLoading => _isLoading.Value;

    public bool IsListEmpty => _isListEmpty.Value;

    public override string Title => MobileStrings.Favorites;

    public override string AnalyticScreenId => AnalyticScreen.FavoriteStrategyProviders;

    private void Refresh()
    {
        _isLoading.Refresh();
        _isListEmpty.Refresh();
    }

    public override void Dispose()
    {
        // The handlers come off before the collection is disposed, so no Refresh runs against a
        // disposed list.
        _repository.IsLoadingChanged -= Refresh;
        _repository.StrategyProviders.Changed -= Refresh;
        StrategyProviders.Dispose();
        base.Dispose();
    }
}
