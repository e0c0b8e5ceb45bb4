/*
 * Rectangle frame shape described by two opposite corners, A and C, with line and fill styling.
 * Hit testing is delegated to the injected border service, which receives the tap point and both
 * corners.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings.Rectangle;

namespace Mobile.ViewModels.Chart.Drawings.Shapes
{
    public sealed class RectangleFrameShape : IRectangleFrameShape
    {
        private readonly ITappedInRectangleBorderService _tappedInRectangleBorderService;

        public RectangleFrameShape(
            PixelCoordinates aPixelCoordinates,
            PixelCoordinates cPixelCoordinates,
            ShapeMovingInteractionKind movingInteractionKind,
            ITappedInRectangleBorderService tappedInRectangleBorderService,
            LineParameters lineParameters,
            FillParameters fillParameters)
        {
            _tappedInRectangleBorderService = tappedInRectangleBorderService;
            APixelCoordinates = aPixelCoordinates;
            CPixelCoordinates = cPixelCoordinates;
            MovingInteractionKind = movingInteractionKind;
            LineParameters = lineParameters;
            FillParameters = fillParameters;
        }

        /// <summary>
        /// A and C are settable so the shape can be repositioned; CenterPixelCoordinates is
        /// recomputed from them on each read.
        /// </summary>
        public PixelCoordinates APixelCoordinates { get; set; }

        public PixelCoordinates CPixelCoordinates { get; set; }

        public ShapeMovingInteractionKind MovingInteractionKind { get; }
        
        /// <summary>
        /// Midpoint of the diagonal: A=(10,20) and C=(30,60) give (20,40). The result is the same
        /// whichever corner is top-left.
        /// </summary>
        public PixelCoordinates CenterPixelCoordinates
            => new(
                (APixelCoordinates.X + CPixelCoordinates.X) / 2.0,
                (APixelCoordinates.Y + CPixelCoordinates.Y) / 2.0);
            
        public Geometry.Bounds Boundary => throw new NotSupportedException("not used");

        public bool IsSelected { get; set; }

        public LineParameters LineParameters { get; set; }

        public FillParameters FillParameters { get; set; }

        /// <summary>
        /// Whether a tap counts depends entirely on the border service; this shape adds no test of
        /// its own.
        /// </summary>
        public bool IsTapped(PixelCoordinates pixelCoordinates)
        {
            return _tappedInRectangleBorderService.IsTapped(pixelCoordinates, APixelCoordinates,
                CPixelCoordinates);
        }
    }
}
