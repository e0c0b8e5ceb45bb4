using Core.Container;
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.ViewModels.Chart.DataSource;

/// <summary>
/// Asks the data source for older bars whenever the view port shows the first bars of the loaded history.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMobileExtraDataDownloader))]
public sealed class MobileExtraDataDownloader : IMobileExtraDataDownloader
{
    private readonly IUIThreadChartDataSource _dataSource;
    private readonly IViewPort _viewPort;

    public MobileExtraDataDownloader(IViewPort viewPort, IUIThreadChartDataSource dataSource)
    {
        _viewPort = viewPort;
        _dataSource = dataSource;
        _viewPort.Changed += OnViewPortChanged;
    }

    private void OnViewPortChanged()
    {
        // Within one screen of the start of the loaded bars.
        if (_dataSource.IsHistoryLoaded && _viewPort.RecordCount > 0 && _viewPort.XCoordinate.Index < _viewPort.VisibleRecordCount
            && _dataSource is IMobileUIThreadChartDataSource mobileDataSource)
        {
            mobileDataSource.LoadMoreHistory();
        }
    }

    public void Dispose()
    {
        _viewPort.Changed -= OnViewPortChanged;
    }
}
