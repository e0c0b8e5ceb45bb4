/*
 * Arithmetic on a chart X coordinate made of a bar index and a pixel offset within it. The
 * absolute position is the index times the total bar width plus the offset; moving, rounding and
 * distance all work from that.
 */
using System;

namespace Mobile.ViewModels.Chart.Extensions
{
    public static class PositionExtensions
    {
        public static ChartXCoordinate MoveByPixels(this ChartXCoordinate xCoordinate, double deltaPixels, IZoomParameters zoomParameters)
        {
            // Without a known bar width no shift can be computed, so the coordinate is returned
            // unchanged.
            if (double.IsNaN(zoomParameters.BarWidthPixels))
            {
                return xCoordinate;
            }

            double barWidth = zoomParameters.TotalBarWidthPixels;
            double propertiesDouble = deltaPixels / barWidth;
            // A zero total width makes the quotient infinite or NaN, and a quotient beyond int
            // range cannot become an index; both leave the coordinate unchanged.
            if (double.IsInfinity(propertiesDouble) || double.IsNaN(propertiesDouble) || !CanCastDoubleToInt(propertiesDouble))
            {
                return xCoordinate;
            }

            // Splits the move into whole bars and a pixel remainder. Example: width 10, delta 25
            // gives 2.5, so the index drops by 2 and the offset by 5; checked arithmetic throws on
            // overflow.
            int properties = checked((int)propertiesDouble);
            int offsetDifference = checked((int)((propertiesDouble - properties) * barWidth));

            int newIndex = checked(xCoordinate.Index - properties);
            double newOffset = xCoordinate.OffsetPixels - offsetDifference;

            return new ChartXCoordinate(newIndex, newOffset);
        }

        /// <summary>
        /// Keeps the index and rounds only the offset, using Math.Round's default banker's
        /// rounding.
        /// </summary>
        public static ChartXCoordinate RoundOffset(this ChartXCoordinate xCoordinate)
        {
            double newOffset = Math.Round(xCoordinate.OffsetPixels);

            return new ChartXCoordinate(xCoordinate.Index, newOffset);
        }

        public static double GetPixelDistance(
            this ChartXCoordinate xCoordinate,
            ChartXCoordinate anotherXCoordinate,
            IZoomParameters zoomParameters)
        {
            double abs1 = GetAbsolutePixels(xCoordinate, zoomParameters);
            double abs2 = GetAbsolutePixels(anotherXCoordinate, zoomParameters);

            return Math.Abs(abs1 - abs2);
        }

        private static double GetAbsolutePixels(ChartXCoordinate xCoordinate, IZoomParameters zoomParameters)
        {
            return xCoordinate.Index * zoomParameters.TotalBarWidthPixels + xCoordinate.OffsetPixels;
        }

        /// <summary>
        /// Strict bounds, so exactly int.MaxValue or int.MinValue is rejected.
        /// </summary>
        private static bool CanCastDoubleToInt(double value)
        {
            if (value < int.MaxValue && value > int.MinValue)
            {
                return true;
            }
            
            return false;
        }
    }
}
