/*
 * Computes the extra pitchfork points in pixels from the placed points.
 */
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    public interface IPitchforkPixelCoordinatesCalculator
    {
        /// <summary>
        /// X depends on the pitchfork type as well as on A and B.
        /// </summary>
        PixelCoordinates CalculateXCoordinates(PitchforkType pitchforkType, PixelCoordinates aCoordinates, PixelCoordinates bCoordinates);
        /// <summary>
        /// D is computed from B and C only.
        /// </summary>
        PixelCoordinates CalculateDCoordinates(PixelCoordinates bCoordinates, PixelCoordinates cCoordinates);
    }
}
