/*
 * Adjusts a pixel point according to a magnet type. DrawingsControllerFactory creates one
 * calculator per panel context, so each controller has its own.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Magnetic;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Extensions;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Magnet
{
    public interface IMagneticPixelCoordinatesCalculator
    {
        PixelCoordinates Calculate(PixelCoordinates pixelCoordinates, MagnetType magnetType);
    }
}
