/*
 * Exposes for the list footer whether the filtered repository can load more providers. The value
 * goes through a calculated field that re-reads the repository on each CanLoadMoreChanged event.
 * Dispose removes that handler.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersTabFooterViewModel))]
public class StrategyProvidersTabFooterViewModel : ViewModel, IStrategyProvidersTabFooterViewModel
{
    private readonly ICalculatedField<bool> _canLoadMoreField;
    private readonly IFilteredStrategyProviderRepository _filteredStrategyProviderRepository;

    public StrategyProvidersTabFooterViewModel(IFilteredStrategyProviderRepository filteredStrategyProviderRepository)
    {
        _filteredStrategyProviderRepository = filteredStrategyProviderRepository;

        // The value is pulled from the repository only on Refresh, not on each get.
        _canLoadMoreField = CalculatedFields.CreateCalculatedField(this,
            nameof(CanLoadMore),
            () => _filteredStrategyProviderRepository.CanLoadMore);

        _filteredStrategyProviderRepository.CanLoadMoreChanged += OnFilteredStrategyProviderRepositoryCanLoadMoreChanged;
    }

    public bool CanLoadMore => _canLoadMoreField.Value;

    private void OnFilteredStrategyProviderRepositoryCanLoadMoreChanged() => _canLoadMoreField.Refresh();

    public override void Dispose()
    {
        // Removes the only subscription this instance holds on the repository.
        _filteredStrategyProviderRepository.CanLoadMoreChanged -= OnFilteredStrategyProviderRepositoryCanLoadMoreChanged;

        base.Dispose();
    }
}
