using Mobile.ViewModels.Base.Tabs;
using Core.Binding.Core;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

/// <summary>
/// The copy app's strategies tab: the filtered strategy providers as list items, narrowed by the search text.
/// </summary>
public interface IStrategyProvidersTabViewModel : ITabViewModel
{
    IViewModelCollection<IStrategyProviderListItemViewModel> StrategyProviders { get; }

    IStrategyProvidersTabSearchViewModel SearchViewModel { get; }

    IStrategyProvidersTabFooterViewModel FooterViewModel { get; }

    IMobileCommand LoadMoreCommand { get; }

    bool IsLoading { get; }

    bool IsListEmpty { get; }
}
