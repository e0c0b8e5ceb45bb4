/*
 * Contract for a panel's spot prices title: non-nullable title text, value view models and chart
 * colours. It declares PropertyChanged itself rather than inheriting INotifyPropertyChanged.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Title
{
    public interface ISpotPricesTitleViewModel : IPanelTitleViewModel, IDisposable
    {
        string Title { get; }
        IPanelValueViewModel[] Values { get; }
        IChartColorsForUIThreadViewModel ColorsViewModel { get; }
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
