namespace Mobile.ViewModels.Chart.Trades;

public interface IChartPriceScrollableCollectionController : IDisposable
{
}
