/*
 * Computes the pixel width of a chart's Y axis. It builds a price string at least as wide as the
 * widest current price, has the subclass measure it with GetPlaceholderWidth, and adds LeftOffset;
 * when neither price is known it returns LeftOffset plus DefaultWidth.
 */
using System;
using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Services;

public abstract class ChartYAxisWidthCalculationServiceBase : IChartYAxisWidthCalculationService
{
    protected abstract int DefaultWidth { get; }
    protected abstract int LeftOffset { get; }

    public int CalculateWidth(decimal? bidPrice, decimal? askPrice, int scalePrecision)
    {
        if (!bidPrice.HasValue && !askPrice.HasValue)
            return LeftOffset + DefaultWidth;
        
        var placeholderValue = GetMostNegativeValueForPlaceholder(bidPrice, askPrice);

        var stringValue = placeholderValue.ToString($"f{scalePrecision}");
        var placeholderWidth = GetPlaceholderWidth(stringValue);
        var width = LeftOffset + placeholderWidth;
        
        return width;
    }

    private static decimal GetMostNegativeValueForPlaceholder(decimal? bidPrice, decimal? askPrice)
    {
        var maxBidValueWidth = Math.Abs(bidPrice ?? 0);
        var maxAskValueWidth = Math.Abs(askPrice ?? 0);

        var mostWidePrice = Math.Max(maxBidValueWidth, maxAskValueWidth);

        // Values below 1 are raised by one so they keep an integer digit.
        if (mostWidePrice < 1)
        {
            mostWidePrice++;
        }

        // Negating and multiplying by ten adds a minus sign and one more integer digit. For
        // example, ask 1.235 gives -12.35, formatted with precision 5 as "-12.35000"; 0.5 becomes
        // 1.5 and then -15.
        return mostWidePrice * -10;
    }

    protected abstract int GetPlaceholderWidth(string placeholderValue);
}
