/*
 * Turns a price range and a panel height with top and bottom margins into a linear price-per-pixel
 * transformation anchored at the top edge. The default transformation is returned for a missing,
 * flat or infinite-min range, and for a height with no room left. A NaN or zero scale throws with
 * the inputs in the message, while a non-finite top price is only logged.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Exception = System.Exception;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.Singleton, typeof(IYTransformationCalculationService))]
public class YTransformationCalculationService : IYTransformationCalculationService
{
    private static readonly ILogger _logger =
        LoggerFactory.GetClassLogger(nameof(YTransformationCalculationService));

    public IYTransformation Calculate(MinMax? minMax, double heightInPixels, double topOffset, double bottomOffset)
    {
        if (!minMax.HasValue || minMax.Value.Max == minMax.Value.Min || double.IsInfinity(minMax.Value.Min))
        {
            return YTransformation.Default();
        }

        var max = minMax.Value.Max;
        var min = minMax.Value.Min;

        var paintableHeightInPixels = heightInPixels - topOffset - bottomOffset;

        if (paintableHeightInPixels <= 0)
        {
            return YTransformation.Default();
        }

        // Example: range 1.0–2.0, height 500 and offsets of 25 each give a paintable height of 450
        // and a pixelPrice of 1/450. priceOnTop is then 1.0 + 475/450 ≈ 2.0556, which puts the max
        // 25 pixels below the top.
        var pixelPrice = (max - min) / paintableHeightInPixels;
        var priceOnTop = min + (heightInPixels - bottomOffset) * pixelPrice;

        if (!double.IsFinite(priceOnTop))
        {
            _logger.Info($"MinMax: ({min}, {max}), heightInPixels: {heightInPixels}");
            _logger.Info($"topOffset: {topOffset}, bottomOffset: {bottomOffset}");
            _logger.Info($"paintableHeightInPixels: {paintableHeightInPixels}, pixelPrice: {pixelPrice}");
            _logger.Error("CTXM-12422 priceOnTop is not finite");
        }

        if (double.IsNaN(pixelPrice) || double.IsNaN(priceOnTop) || pixelPrice == 0)
        {
            throw new Exception($"Invalid PriceTransformation. MinMax: ({min}, {max}), heightInPixels: {heightInPixels}, topOffset: {topOffset}, bottomOffset: {bottomOffset}");
        }

        return new YTransformation(priceOnTop, pixelPrice);
    }
}
