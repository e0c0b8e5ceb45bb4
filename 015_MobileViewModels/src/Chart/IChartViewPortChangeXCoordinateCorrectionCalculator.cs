/*
 * Computes an x correction for a viewport change from a horizontal size provider.
 */
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

public interface IChartViewPortChangeXCoordinateCorrectionCalculator
{
    double CalculateCorrection(IHorizontalSizeProvider sizeProvider);
}
