/*
 * Turns a pixel position into a tap result for a given price-scrollable view model.
 */
using Core.Container;
using Mobile.ViewModels.Extensions;
namespace Mobile.ViewModels.Chart.Trades;

public interface IChartPriceScrollableViewModelTapService
{
    PriceScrollableViewModelTap GetTap(Domain.Geometry.PixelCoordinates pixelCoordinates, IChartPriceScrollableViewModel chartPriceScrollableViewModel);
}
