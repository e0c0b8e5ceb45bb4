/*
 * Titled read-only collection of deal offset view models with an IsEmpty flag. It is disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.TradeApp.History.Offsets;

namespace Mobile.ViewModels.DealDetails.Info;

public interface IDealOffsetCollectionViewModel : IViewModel, IDisposable
{
    string Title { get; }
    IReadOnlyCollection<IDealOffsetViewModel> OffsetViewModels { get; }
    bool IsEmpty { get; }
}
