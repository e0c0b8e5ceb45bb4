namespace Mobile.ViewModels.Chart.DataSource;

public interface IMobileUIThreadChartDataSource : IUIThreadChartDataSource
{
}
