using Core.Container;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.Singleton, typeof(IChartViewPortChangeXCoordinateCorrectionCalculator))]
public sealed class ChartViewPortChangeXCoordinateCorrectionCalculator
    : IChartViewPortChangeXCoordinateCorrectionCalculator
{
    /// <summary>
    /// Corrects chart view port when horizontal size change from 0 to non-0
    /// so that actual right border moves by the half of the chart width change
    /// </summary>
    public double CalculateCorrection(IHorizontalSizeProvider sizeProvider)
    {
        var previousWidthInPixels = sizeProvider.PreviousNonZeroWidthInPixels;
        var currentWidthInPixels = sizeProvider.WidthInPixels;

        // Returns 0 unless both widths are non-zero. Otherwise it returns half the change, so a
        // width going from 400 to 600 px gives a correction of 100.
        if (previousWidthInPixels != 0 && currentWidthInPixels != 0)
        {
            return (currentWidthInPixels - previousWidthInPixels) * 0.5;
        }

        return 0;
    }
}
