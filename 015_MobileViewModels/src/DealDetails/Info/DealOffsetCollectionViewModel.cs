using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.TradeApp.History.Offsets;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.DealDetails.Info;

/// <summary>
/// A titled list of the deals that closed (or were closed by) a deal. It owns its rows and
/// disposes them; Empty is the shared instance for deals that have none.
/// </summary>
public sealed class DealOffsetCollectionViewModel : ViewModel, IDealOffsetCollectionViewModel
{
    public static readonly IDealOffsetCollectionViewModel Empty = new DealOffsetCollectionViewModel(string.Empty, Array.Empty<IDealOffsetViewModel>());

    public DealOffsetCollectionViewModel(string title, IReadOnlyCollection<IDealOffsetViewModel> offsetViewModels)
    {
        Title = title;
        OffsetViewModels = offsetViewModels;
    }

    public string Title { get; }

    public IReadOnlyCollection<IDealOffsetViewModel> OffsetViewModels { get; }

    public bool IsEmpty => OffsetViewModels.Count == 0;

    public override void Dispose()
    {
        // The shared empty instance has nothing to release and stays usable.
        OffsetViewModels.DisposeAll();
        base.Dispose();
    }
}
