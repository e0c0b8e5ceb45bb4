/*
 * Moves a touch position in pixels toward a nearby chart snap point, according to the magnet mode.
 * The position is turned into a chart point through the panel context. A strategy chosen from the
 * current plot type and frame period then finds the closest snap point, which is turned back into
 * pixels. With no magnet the input is returned unchanged. A strong magnet snaps whenever a snap
 * point exists, and a weak magnet snaps only when the snap point lies within
 * WeakMagnetDistanceInDiu converted to pixels.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Geometry;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Magnetic;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Magnet
{
    [Export(InstanceKind.FactoryMethod, typeof(IMagneticPixelCoordinatesCalculator))]
    public class MagneticPixelCoordinatesCalculator : IMagneticPixelCoordinatesCalculator
    {
        public const double WeakMagnetDistanceInDiu = 20.0;
        private readonly IMagneticPriceStrategyProvider _magneticPriceStrategyProvider;
        private readonly IPanelContext _panelContext;

        public MagneticPixelCoordinatesCalculator(
            IPanelContext panelContext,
            Func<IUIThreadReadOnlyDataManager, IDateTimeCalculationService, IMagneticPriceStrategyProvider> magneticPriceStrategyProviderFactory)
        {
            _panelContext = panelContext;
            // The strategy provider is built once per calculator and is bound to this panel's
            // UI-thread data manager and date-time calculation service.
            _magneticPriceStrategyProvider = magneticPriceStrategyProviderFactory.Invoke(
                panelContext.ChartContext.UIThreadDataManager,
                panelContext.ChartContext.DateTimeCalculationService);
        }

        public PixelCoordinates Calculate(PixelCoordinates pixelCoordinates, MagnetType magnetType)
        {
            return magnetType switch
            {
                MagnetType.NoMagnet => pixelCoordinates,
                MagnetType.Weak => CalculateForWeakMagnet(pixelCoordinates),
                MagnetType.Strong => CalculateForStrongMagnet(pixelCoordinates),
                _ => throw new ArgumentOutOfRangeException(nameof(magnetType), magnetType, null)
            };
        }

        private PixelCoordinates CalculateForWeakMagnet(PixelCoordinates pixelCoordinates)
        {
            var maxDistanceInPixels = WeakMagnetDistanceInDiu.ToPixels();

            var closestSnapPointPixelCoordinate = CalculateClosestSnapPointPixelCoordinates(pixelCoordinates);

            if (closestSnapPointPixelCoordinate is null)
            {
                return pixelCoordinates;
            }

            // The comparison is strict, so a snap point exactly at the limit still snaps. For
            // example, if the limit converts to 40 pixels, a touch at (100,100) and a snap point
            // at (120,130) are about 36 pixels apart, so the touch snaps.
            if ((closestSnapPointPixelCoordinate.Value - pixelCoordinates).Magnitude > maxDistanceInPixels)
            {
                return pixelCoordinates;
            }

            return closestSnapPointPixelCoordinate.Value;
        }

        private PixelCoordinates CalculateForStrongMagnet(PixelCoordinates pixelCoordinates)
        {
            var closestSnapPointPixelCoordinate = CalculateClosestSnapPointPixelCoordinates(pixelCoordinates);
            return closestSnapPointPixelCoordinate ?? pixelCoordinates;
        }

        private PixelCoordinates? CalculateClosestSnapPointPixelCoordinates(PixelCoordinates pixelCoordinates)
        {
            // The plot type and frame period are read on every call, so a change to either takes
            // effect on the next calculation.
            var chartPlotType = _panelContext.ChartContext.ThreadSafeChartContext.ChartPlotTypeContext.UiThreadValue;
            var chartFramePeriod = _panelContext.ChartContext.UIThreadDataManager.ChartFramePeriod;

            var magneticPriceStrategy = _magneticPriceStrategyProvider.GetStrategy(chartPlotType, chartFramePeriod);

            var closePoint = _panelContext.GetChartPoint(pixelCoordinates);

            var closestSnapPoint = magneticPriceStrategy.GetClosestSnapPoint(closePoint);

            if (closestSnapPoint is null)
            {
                return null;
            }

            return _panelContext.GetPixelCoordinates(closestSnapPoint.Value);
        }
    }
}
