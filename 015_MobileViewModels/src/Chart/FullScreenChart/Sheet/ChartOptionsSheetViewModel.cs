using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

/// <summary>
/// The options sheet of the full-screen chart: two pages of options over the chart's JSON context; the first page is
/// selected at the start, and the selected page is the one whose IsSelected is true.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartOptionsSheetViewModel))]
public sealed class ChartOptionsSheetViewModel : ViewModel, IChartOptionsSheetViewModel
{
    private readonly IChartOptionsSheetPage1ViewModel _page1;
    private readonly IChartOptionsSheetPage2ViewModel _page2;
    private ITabViewModel _selectedPage;

    public ChartOptionsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext,
        Func<IChartJsonContext, IChartOptionsSheetPage1ViewModel> page1Factory,
        Func<IThreadSafeChartContext, IChartJsonContext, IChartOptionsSheetPage2ViewModel> page2Factory)
    {
        _page1 = page1Factory(chartJsonContext);
        _page2 = page2Factory(threadSafeChartContext, chartJsonContext);
        Pages = new ITabViewModel[] { _page1, _page2 }.AsUIThreadCollection();
        _selectedPage = _page1;
        _page1.IsSelected = true;
    }

    public IUIThreadCollection<ITabViewModel> Pages { get; }

    public ITabViewModel SelectedPage
    {
        get => _selectedPage;
        set
        {
            if (!SetProperty(ref _selectedPage, value))
            {
                return;
            }

            foreach (var page in Pages)
            {
                page.IsSelected = page == value;
            }
        }
    }

    public void Initialize(bool showPositionsAndOrdersOptions)
    {
        _page1.Initialize(showPositionsAndOrdersOptions);
    }

    public override void Dispose()
    {
        _page1.Dispose();
        _page2.Dispose();
        base.Dispose();
    }
}
