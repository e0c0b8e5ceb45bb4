using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.Positions;

/// <summary>
/// The open positions tab of a strategy provider or follower.
/// </summary>
public interface ICopyPositionsTabViewModel : ITabViewModel
{
    IViewModelCollection<ICIdPosition> Positions { get; }

    bool IsLoading { get; }
}
