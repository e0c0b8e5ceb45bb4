namespace Mobile.ViewModels.Chart.Trades;

public interface IChartPriceScrollableViewModelTapService
{
    PriceScrollableViewModelTap GetTap(Domain.Geometry.PixelCoordinates pixelCoordinates, IChartPriceScrollableViewModel chartPriceScrollableViewModel);
}
