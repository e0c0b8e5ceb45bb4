/*
 * Works out derived pitchfork points from the anchor dots. The point returned by
 * CalculateXCoordinates depends on the pitchfork type, and any unlisted type throws. D is always
 * the midpoint of B and C.
 */
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(InstanceKind.Singleton, typeof(IPitchforkPixelCoordinatesCalculator))]
    public class PitchforkPixelCoordinatesCalculator : IPitchforkPixelCoordinatesCalculator
    {
        public PixelCoordinates CalculateXCoordinates(
            PitchforkType pitchforkType,
            PixelCoordinates aCoordinates,
            PixelCoordinates bCoordinates)
        {
            switch (pitchforkType)
            {
                case PitchforkType.Original:
                    return aCoordinates;

                // Example: with A at (100, 400) and B at (300, 200), Schiff gives (100, 300) and
                // Modified gives (200, 300).
                case PitchforkType.Schiff:
                    return new PixelCoordinates(aCoordinates.X, (aCoordinates.Y + bCoordinates.Y) / 2d);

                case PitchforkType.Modified:
                    return (aCoordinates + bCoordinates) / 2d;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public PixelCoordinates CalculateDCoordinates(PixelCoordinates bCoordinates, PixelCoordinates cCoordinates)
        {
            return (bCoordinates + cCoordinates) / 2d;
        }
    }
}
