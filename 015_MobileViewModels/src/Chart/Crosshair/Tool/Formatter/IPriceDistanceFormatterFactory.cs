using Mobile.ViewModels.Chart.Panels.ScalePrecision;

namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

public interface IPriceDistanceFormatterFactory
{
    IPriceDistanceFormatter CreateFromScalePrecision(IScalePrecisionValueSource scalePrecisionValueSource);
}
