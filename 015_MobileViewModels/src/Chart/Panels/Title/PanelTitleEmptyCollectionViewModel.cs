/*
 * A title collection that stays empty, handed to preview-sized charts; Dispose has nothing to
 * release.
 */
using Core.Tools.Collections;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public class PanelTitleEmptyCollectionViewModel : IPanelTitleCollectionViewModel
    {
        public FastObservableCollection<IPanelTitleViewModel> Titles { get; } =
            new FastObservableCollection<IPanelTitleViewModel>();

        public void Dispose()
        {
        }
    }
}
