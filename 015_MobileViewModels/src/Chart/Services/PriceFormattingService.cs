/*
 * Formats a price as fixed-point text, using the current scale precision as the decimal count.
 * Tick volume is the exception and uses default double formatting.
 */
using Mobile.ViewModels.Chart.Panels.Title.CurrentBar;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;

namespace Mobile.ViewModels.Chart.Services;

public class PriceFormattingService : IPriceFormattingService
{
    private readonly IScalePrecisionValueSource _scalePrecisionValueSource;

    public PriceFormattingService(IScalePrecisionValueSource scalePrecisionValueSource)
    {
        _scalePrecisionValueSource = scalePrecisionValueSource;
    }

    public string Format(double price, BarComponent barComponent)
    {
        if (barComponent == BarComponent.TickVolume)
        {
            return price.ToString();
        }

        // Example: a precision of 3 gives "f3", so 1.23456 becomes "1.235".
        var format = $"f{_scalePrecisionValueSource.Value}";
        return price.ToString(format);
    }
}
