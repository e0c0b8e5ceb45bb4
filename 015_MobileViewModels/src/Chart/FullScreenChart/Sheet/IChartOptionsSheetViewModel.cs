/*
 * Pages the chart options as tabs; SelectedPage is settable. Initialize passes the
 * positions-and-orders flag on to page 1.
 */
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartOptionsSheetViewModel : INotifyPropertyChanged, IDisposable
{
    IUIThreadCollection<ITabViewModel> Pages { get; }
    ITabViewModel SelectedPage { get; set; }

    void Initialize(bool showPositionsAndOrdersOptions);
}
