/*
 * Hit-tests a touch point against one chart item and reports which part of it was touched. Every
 * bounds box is inflated by 10 converted with ToPixels before testing. Trade view models are
 * checked for their LanmeTor protection, then StopLoss, then their own bounds. Any other item is
 * tested on its bounds alone. A miss everywhere gives Undefined.
 */
using Core.Container;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Trades;

[Export(InstanceKind.InstancePerLoad, typeof(IChartPriceScrollableViewModelTapService))]
public class ChartPriceScrollableViewModelTapService : IChartPriceScrollableViewModelTapService
{
    public PriceScrollableViewModelTap GetTap(Domain.Geometry.PixelCoordinates pixelCoordinates, IChartPriceScrollableViewModel chartPriceScrollableViewModel)
    {
        // inflate bounds so the touch zone is wider
        var inflateDelta = 10d.ToPixels();

        // Trade view models must come first in the switch. Otherwise the fallback arm would catch
        // them and protection hits could never be reported.
        return chartPriceScrollableViewModel switch
        {
            IChartTradeViewModel tradeViewModel => GetTapOnTradeViewModel(pixelCoordinates, tradeViewModel,
                inflateDelta),
            _ => GetTapOnBoundsViewModel(pixelCoordinates, chartPriceScrollableViewModel, inflateDelta)
        };
    }

    private static PriceScrollableViewModelTap GetTapOnTradeViewModel(Domain.Geometry.PixelCoordinates pixelCoordinates,
        IChartTradeViewModel chartTradeViewModel, double inflateDelta)
    {
        // Protections in state NotExistedNotVisible are skipped. LanmeTor is tested before
        // StopLoss, so where their inflated bounds overlap the touch counts as LanmeTor.
        if (chartTradeViewModel.LanmeTor.State != ProtectionViewModelState.NotExistedNotVisible)
        {
            var bounds = chartTradeViewModel.LanmeTor.Bounds.Inflate(inflateDelta);
            if (bounds.Contains(pixelCoordinates.X, pixelCoordinates.Y))
                return PriceScrollableViewModelTap.TappedOnLanmeTorProtection;
        }

        if (chartTradeViewModel.StopLoss.State != ProtectionViewModelState.NotExistedNotVisible)
        {
            var bounds = chartTradeViewModel.StopLoss.Bounds.Inflate(inflateDelta);
            if (bounds.Contains(pixelCoordinates.X, pixelCoordinates.Y))
                return PriceScrollableViewModelTap.TappedOnStopLossProtection;
        }

        return GetTapOnBoundsViewModel(pixelCoordinates, chartTradeViewModel, inflateDelta);
    }

    private static PriceScrollableViewModelTap GetTapOnBoundsViewModel(Domain.Geometry.PixelCoordinates pixelCoordinates,
        IBoundsViewModel chartTradeViewModel, double inflateDelta)
    {
        // Any hit on the inflated item bounds is reported as TappedOnDetails, the only result an
        // item without protections can give apart from Undefined.
        if (!chartTradeViewModel.Bounds.Inflate(inflateDelta).Contains(pixelCoordinates.X, pixelCoordinates.Y))
            return PriceScrollableViewModelTap.Undefined;

        return PriceScrollableViewModelTap.TappedOnDetails;
    }
}
