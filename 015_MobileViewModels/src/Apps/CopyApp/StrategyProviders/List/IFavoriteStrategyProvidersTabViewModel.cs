using Mobile.ViewModels.Base.Tabs;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

/// <summary>
/// The copy app's favourites tab: the strategies that the user marked with the star, as list items.
/// </summary>
public interface IFavoriteStrategyProvidersTabViewModel : ITabViewModel
{
    IViewModelCollection<IStrategyProviderListItemViewModel> StrategyProviders { get; }

    bool IsLoading { get; }

    bool IsListEmpty { get; }
}
