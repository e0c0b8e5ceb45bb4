using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

public interface IPriceDistanceFormatterFactory
{
    IPriceDistanceFormatter CreateFromScalePrecision(IScalePrecisionValueSource scalePrecisionValueSource);

    /// <summary>
    /// Formats with the digits of the chart's current symbol.
    /// </summary>
    IPriceDistanceFormatter CreateFromDigitsInfo(IChartSymbolWrapper symbolWrapper);
}
