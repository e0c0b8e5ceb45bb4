/*
 * Picks one of two price distance formatters: one that follows a scale precision value source, or
 * one built from a chart symbol wrapper.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

[Export(InstanceKind.SingleInstance, typeof(IPriceDistanceFormatterFactory))]
public sealed class PriceDistanceFormatterFactory : IPriceDistanceFormatterFactory
{
    public IPriceDistanceFormatter CreateFromScalePrecision(IScalePrecisionValueSource scalePrecisionValueSource) =>
        new ScalePrecisionPriceDistanceFormatter(scalePrecisionValueSource);

    /// <summary>
    /// Each call returns a new formatter bound to the given source.
    /// </summary>
    public IPriceDistanceFormatter CreateFromDigitsInfo(IChartSymbolWrapper symbolWrapper) =>
        new DigitsInfoPriceDistanceFormatter(symbolWrapper);
}
