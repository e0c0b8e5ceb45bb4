/*
 * Disposable holder of a panel's titles in a fast observable collection.
 */
using Core.Tools.Collections;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public interface IPanelTitleCollectionViewModel : IDisposable
    {
        FastObservableCollection<IPanelTitleViewModel> Titles { get; }
    }
}
