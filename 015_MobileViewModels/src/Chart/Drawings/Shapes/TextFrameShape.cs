/*
 * Text box shape spanned by two opposite corners, A and C, carrying border line, text, opacity and
 * background color settings. Unlike the rectangle and triangle frames, it tests taps itself, using
 * only the box spanned by the corners.
 */
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public sealed class TextFrameShape : ITextFrameShape
    {
        public TextFrameShape(PixelCoordinates aPixelCoordinates, PixelCoordinates cPixelCoordinates,
            ShapeMovingInteractionKind movingInteractionKind, LineParameters borderLineParameters,
            TextParameters textParameters)
        {
            APixelCoordinates = aPixelCoordinates;
            CPixelCoordinates = cPixelCoordinates;
            MovingInteractionKind = movingInteractionKind;
            TextParameters = textParameters;
            BorderLineParameters = borderLineParameters;
        }

        public PixelCoordinates APixelCoordinates { get; set; }

        public PixelCoordinates CPixelCoordinates { get; set; }
        
        public Domain.Chart.LineParameters BorderLineParameters { get; set; }

        public ShapeMovingInteractionKind MovingInteractionKind { get; }

        /// <summary>
        /// Midpoint of A and C, recomputed from the current corners on each read.
        /// </summary>
        public PixelCoordinates CenterPixelCoordinates
            => new(
                (APixelCoordinates.X + CPixelCoordinates.X) / 2.0,
                (APixelCoordinates.Y + CPixelCoordinates.Y) / 2.0);
        
        public Geometry.Bounds Boundary => throw new NotSupportedException("not used");

        public bool IsSelected { get; set; }

        public TextParameters TextParameters { get; set; }

        public int BackgroundOpacityPercent { get; set; }

        public int BorderOpacityPercent { get; set; }

        public Argb BackgroundArgb { get; set; }

        public bool IsTapped(PixelCoordinates pixelCoordinates)
        {
            // Min and Max make the test work whatever the corner order, and the strict comparisons
            // exclude the edges. With A=(10,50) and C=(30,20), a tap at (20,35) hits, while taps
            // on the border at (10,35) or (20,50) do not.
            return pixelCoordinates.X > Math.Min(APixelCoordinates.X, CPixelCoordinates.X) &&
                   pixelCoordinates.X < Math.Max(APixelCoordinates.X, CPixelCoordinates.X) &&
                   pixelCoordinates.Y > Math.Min(APixelCoordinates.Y, CPixelCoordinates.Y) &&
                   pixelCoordinates.Y < Math.Max(APixelCoordinates.Y, CPixelCoordinates.Y);
        }
    }
}
