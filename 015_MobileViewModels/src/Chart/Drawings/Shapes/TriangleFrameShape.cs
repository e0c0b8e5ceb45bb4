/*
 * Triangle outline shape defined by three pixel corners, A, B and C, with line styling and a fill
 * that starts as FillParameters.Default. Its center is the centroid of the corners. A tap counts
 * when the injected line service reports it on any of the three edges.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public sealed class TriangleFrameShape : ITriangleFrameShape
    {
        private readonly IIsLineTappedService _isLineTappedService;

        public TriangleFrameShape(
            PixelCoordinates pixelACoordinates,
            PixelCoordinates pixelBCoordinates,
            PixelCoordinates pixelCCoordinates,
            ShapeMovingInteractionKind movingInteractionKind,
            IIsLineTappedService isLineTappedService,
            LineParameters lineParameters)
        {
            PixelACoordinates = pixelACoordinates;
            PixelBCoordinates = pixelBCoordinates;
            PixelCCoordinates = pixelCCoordinates;
            MovingInteractionKind = movingInteractionKind;
            _isLineTappedService = isLineTappedService;
            LineParameters = lineParameters;
            // The fill is not taken from the constructor; it starts at the default and can be
            // replaced through the setter.
            FillParameters = FillParameters.Default;
        }

        public PixelCoordinates PixelACoordinates { get; set; }

        public PixelCoordinates PixelBCoordinates { get; set; }

        public PixelCoordinates PixelCCoordinates { get; set; }

        public ShapeMovingInteractionKind MovingInteractionKind { get; }

        /// <summary>
        /// Centroid, the average of the three corners: A=(0,0), B=(30,0) and C=(0,60) give (10,20).
        /// </summary>
        public PixelCoordinates CenterPixelCoordinates
            => new(
                (PixelACoordinates.X + PixelBCoordinates.X + PixelCCoordinates.X) / 3.0,
                (PixelACoordinates.Y + PixelBCoordinates.Y + PixelCCoordinates.Y) / 3.0);

        public Geometry.Bounds Boundary => throw new NotSupportedException("not used");

        public bool IsSelected { get; set; }

        public LineParameters LineParameters { get; set; }
        
        public FillParameters FillParameters { get; set; }

        public bool IsTapped(PixelCoordinates pixelCoordinates)
        {
            // Edges are checked in the order AB, AC, BC, and the chain stops at the first hit.
            // Each check receives 20.0 converted by ToPixels, so the same value applies to every
            // edge.
            return _isLineTappedService.IsTapped(pixelCoordinates, 20.0.ToPixels(), PixelACoordinates,
                       PixelBCoordinates) ||
                   _isLineTappedService.IsTapped(pixelCoordinates, 20.0.ToPixels(), PixelACoordinates,
                       PixelCCoordinates) ||
                   _isLineTappedService.IsTapped(pixelCoordinates, 20.0.ToPixels(), PixelBCoordinates,
                       PixelCCoordinates);
        }
    }
}
