using System.Globalization;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

/// <summary>
/// Fixed-point with the digits of the chart's current symbol, signed: 5 digits print 0.0012345 as
/// "+0.00123". The symbol is read at each call, so a symbol change is followed. Without a symbol
/// the value is printed as it is.
/// </summary>
public sealed class DigitsInfoPriceDistanceFormatter : IPriceDistanceFormatter
{
    private readonly IChartSymbolWrapper _symbolWrapper;

    public DigitsInfoPriceDistanceFormatter(IChartSymbolWrapper symbolWrapper)
    {
        _symbolWrapper = symbolWrapper;
    }

    public string Format(double priceDistance)
    {
        var digitsInfo = _symbolWrapper.UIThreadSymbol?.DigitsInfo;
        var format = digitsInfo != null && digitsInfo.Digits >= 0 ? $"f{digitsInfo.Digits}" : "G";
        var text = priceDistance.ToString(format, CultureInfo.CurrentCulture);
        return priceDistance > 0 ? "+" + text : text;
    }
}
