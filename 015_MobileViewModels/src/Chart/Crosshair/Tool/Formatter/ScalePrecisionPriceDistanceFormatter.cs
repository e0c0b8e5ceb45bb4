/*
 * Formats a price distance with the number of decimals the scale precision source holds at the
 * time of the call, so precision changes apply to the next format.
 */
using System.Globalization;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;

namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

/// <summary>
/// Fixed-point with the panel's current scale precision, signed: precision 3 prints 0.01234 as
/// "+0.012".
/// </summary>
public sealed class ScalePrecisionPriceDistanceFormatter : IPriceDistanceFormatter
{
    private readonly IScalePrecisionValueSource _scalePrecisionValueSource;

    public ScalePrecisionPriceDistanceFormatter(IScalePrecisionValueSource scalePrecisionValueSource)
    {
        _scalePrecisionValueSource = scalePrecisionValueSource;
    }

    public string Format(double priceDistance)
    {
        // The current culture sets the decimal separator.
        var text = priceDistance.ToString($"f{_scalePrecisionValueSource.Value}", CultureInfo.CurrentCulture);
        // Only positive values get a "+". Negative values keep their own minus sign, and zero gets
        // no sign.
        return priceDistance > 0 ? "+" + text : text;
    }
}
