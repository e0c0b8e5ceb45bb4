/*
 * Holds the pixel sizes for laying out chart bars at one zoom level, as an immutable value that
 * compares by its three inputs. The slot width per bar is computed once at construction.
 */
using System;

#nullable enable

namespace Mobile.ViewModels.Chart
{
    public class ZoomParameters : IZoomParameters
    {
        public ZoomParameters(
            double barWidthPixels,
            double distanceBetweenBarsPixels,
            double wickWidthPixels
        )
        {
            BarWidthPixels = barWidthPixels;
            DistanceBetweenBarsPixels = distanceBetweenBarsPixels;
            WickWidthPixels = wickWidthPixels;
            // Bar 6 and gap 2 give an 8-pixel slot per bar.
            TotalBarWidthPixels = BarWidthPixels + DistanceBetweenBarsPixels;
        }

        public double BarWidthPixels { get; }

        public double DistanceBetweenBarsPixels { get; }

        public double WickWidthPixels { get; }

        public double TotalBarWidthPixels { get; }

        protected bool Equals(ZoomParameters other)
        {
            // The total width is skipped because it follows from the other two; double.Equals is
            // exact and treats NaN as equal to NaN.
            return BarWidthPixels.Equals(other.BarWidthPixels)
                && DistanceBetweenBarsPixels.Equals(other.DistanceBetweenBarsPixels)
                && WickWidthPixels.Equals(other.WickWidthPixels);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, so a subclass never equals a base instance.
            if (obj.GetType() != GetType())
                return false;
            return Equals((ZoomParameters)obj);
        }

        public override int GetHashCode()
        {
            // Same three fields as Equals, so equal instances hash alike.
            return HashCode.Combine(
                BarWidthPixels,
                DistanceBetweenBarsPixels,
                WickWidthPixels
            );
        }
    }
}
