/*
 * Operations on the vertical price-to-pixel mapping: testing whether two mappings overlap over a
 * panel height, and building shifted or scaled copies. Move and scale return a new YTransformation
 * and do not modify the one passed in. Each move or scale first checks that its numeric argument
 * is finite through ChartPriceValidator.
 */
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class YTransformationExtensions
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("YTransformationExtensions");
        
        /// <summary>
        /// Each mapping spans from its top price to the price at the given pixel height. The result
        /// is true when an end of either span lies within the other, which also covers one span
        /// containing the other.
        /// </summary>
        public static bool Crosses(this IYTransformation firstTransformation, IYTransformation secondTransformation, double height)
        {
            double firstHeight = firstTransformation.GetPriceByPixel(height);
            double secondHeight = secondTransformation.GetPriceByPixel(height);
            double firstMiddlePrice = firstTransformation.PriceOnTop;
            double secondMiddlePrice = secondTransformation.PriceOnTop;

            return
                secondMiddlePrice.IsBetween(firstMiddlePrice, firstHeight) ||
                secondHeight.IsBetween(firstMiddlePrice, firstHeight) ||
                firstMiddlePrice.IsBetween(secondMiddlePrice, secondHeight) ||
                firstHeight.IsBetween(secondMiddlePrice, secondHeight);
        }
        
        /// <summary>
        /// If the sum or the pixel price is NaN, the original instance is returned instead of a new
        /// one.
        /// </summary>
        public static IYTransformation TryMoveByPrice(this IYTransformation yTransformation, double priceDifference)
        {
            ChartPriceValidator.ValidateIsFinite(priceDifference, nameof(priceDifference));
            
            double newPriceOnTop = yTransformation.PriceOnTop + priceDifference;
            double pixelPrice = yTransformation.PixelPrice;

            if (double.IsNaN(newPriceOnTop) || double.IsNaN(pixelPrice))
            {
                return yTransformation;
            }
            
            return new YTransformation(newPriceOnTop, pixelPrice);
        }

        /// <summary>
        /// The pixel offset is converted to a price offset by the transformation itself and added
        /// to the top price; the pixel price stays the same.
        /// </summary>
        public static YTransformation MoveByPixels(this IYTransformation yTransformation, double pixelDifference)
        {
            ChartPriceValidator.ValidateIsFinite(pixelDifference, nameof(pixelDifference));
            
            double priceDifference = yTransformation.GetPriceDistanceFromPixelDistance(pixelDifference);
            return new YTransformation(yTransformation.PriceOnTop + priceDifference, yTransformation.PixelPrice);
        }

        /// <summary>
        /// Divides the price per pixel by the factor, e.g. 0.5 with factor 2 gives 0.25, while the
        /// top price stays fixed. A zero factor is only logged before the division.
        /// </summary>
        public static YTransformation Scale(this IYTransformation yTransformation, double scaleFactor)
        {
            ChartPriceValidator.ValidateIsFinite(scaleFactor, nameof(scaleFactor));
            
            if (scaleFactor == 0)
            {
                _logger.Error($"CTXM-10992 scaleFactor is 0");
            }
            
            double pixelPrice = yTransformation.PixelPrice / scaleFactor;
            return new YTransformation(yTransformation.PriceOnTop, pixelPrice);
        }
    }
}
