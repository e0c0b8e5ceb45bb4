/*
 * Single-point text label. Its position is PixelCoordinates, which also serves as its center, and
 * its Boundary is a zero-size box at that point.
 */
using Core.Tools.System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public class TextShape : ITextShape
    {
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Both alignments default to Center and Text starts empty; IsVisible keeps the bool
        /// default of false until it is set.
        /// </summary>
        public TextShape(ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
        {
            MovingInteractionKind = movingInteractionKind;

            VerticalAlignment = TextShapeVerticalAlignment.Center;
            HorizontalAlignment = TextShapeHorizontalAlignment.Center;
        }

        /// <summary>
        /// Chains to the other constructor first, so the alignment defaults still apply before the
        /// point is stored.
        /// </summary>
        public TextShape(PixelCoordinates point, ShapeMovingInteractionKind movingInteractionKind = ShapeMovingInteractionKind.None)
            : this(movingInteractionKind)
        {
            PixelCoordinates = point;
        }

        public PixelCoordinates PixelCoordinates { get; set; }

        public TextShapeVerticalAlignment VerticalAlignment { get; set; }

        public TextShapeHorizontalAlignment HorizontalAlignment { get; set; }

        public float OffsetRadiusInPixels { get; set; }

        public bool IsVisible { get; set; }
        
        public ShapeMovingInteractionKind MovingInteractionKind { get; }

        public PixelCoordinates CenterPixelCoordinates => PixelCoordinates;
        
        public Geometry.Bounds Boundary => Geometry.Bounds.CreateByCoordinateAndSize(PixelCoordinates.X, PixelCoordinates.Y, 0, 0);

        public bool IsSelected { get; set; }
        /// <summary>
        /// Null means no color has been assigned.
        /// </summary>
        public Argb? Argb { get; set; }
    }
}
