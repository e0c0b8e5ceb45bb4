/*
 * Converts between chart points (date-time plus price) and panel pixel coordinates, and shifts a
 * panel vertically by a price amount. Price maps to Y through the panel's own Y transformation,
 * while date-time maps to X through the date-time transformation and calculator of the shared
 * chart context. A chart point converts to pixels only when the calculator can place its
 * date-time; otherwise the result is null.
 */
using System;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class PanelContextExtensions
    {
        /// <summary>
        /// Assigns a new transformation with the same pixel price, so only the top price moves,
        /// e.g. top 100 with delta 5 becomes 105.
        /// </summary>
        public static void MoveByPrice(this IPanelContext panelContext, double deltaPrice)
        {
            IYTransformation yTransformation = panelContext.YTransformation;
            var priceOnTop = yTransformation.PriceOnTop + deltaPrice;
            var pixelPrice = yTransformation.PixelPrice;
            var newYTransformation = new YTransformation(priceOnTop, pixelPrice);
            panelContext.YTransformation = newYTransformation;
        }

        /// <summary>
        /// Y is always computed, but the result is null as soon as the date-time has no absolute X
        /// pixel.
        /// </summary>
        private static PixelCoordinates? GetPixelCoordinates(this IPanelContext panelContext, DateTime dateTime, double price)
        {
            IYTransformation yTransformation = panelContext.YTransformation;
            IDateTimeTransformation dateTimeTransformation = panelContext.ChartContext.DateTimeTransformation;
            IDateTimeTransformationCalculator dateTimeTransformationCalculator = panelContext.ChartContext.DateTimeTransformationCalculator;

            var y = yTransformation.GetPixelByPrice(price);

            double? xOptional = dateTimeTransformationCalculator.GetAbsolutePixelByDateTime(dateTimeTransformation, dateTime);
            if (xOptional == null)
            {
                return null;
            }

            return new PixelCoordinates(xOptional.Value, y);
        }

        /// <summary>
        /// The reverse of the pixel conversion: Y gives the price, and X is turned into a date-time
        /// through the chart-wide calculator.
        /// </summary>
        public static ChartPoint GetChartPoint(this IPanelContext panelContext, PixelCoordinates pixelCoordinates)
        {
            IYTransformation yTransformation = panelContext.YTransformation;
            IDateTimeTransformation dateTimeTransformation = panelContext.ChartContext.DateTimeTransformation;
            IDateTimeTransformationCalculator dateTimeTransformationCalculator = panelContext.ChartContext.DateTimeTransformationCalculator;

            var price = yTransformation.GetPriceByPixel(pixelCoordinates.Y);

            return new ChartPoint(dateTimeTransformationCalculator.GetDateTimeByPixel(dateTimeTransformation, pixelCoordinates.X), price);
        }

        /// <summary>
        /// Public entry that unpacks the chart point into date-time and price for the private
        /// overload.
        /// </summary>
        public static PixelCoordinates? GetPixelCoordinates(this IPanelContext panelContext, ChartPoint chartPoint)
        {
            return GetPixelCoordinates(panelContext, chartPoint.DateTime, chartPoint.Price);
        }
    }
}
