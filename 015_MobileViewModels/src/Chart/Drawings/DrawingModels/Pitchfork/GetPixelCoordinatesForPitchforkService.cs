using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(typeof(IGetPixelCoordinatesForPitchforkService))]
    public sealed class GetPixelCoordinatesForPitchforkService : IGetPixelCoordinatesForPitchforkService
    {
        /// <summary>
        /// Dragging the frame moves A, B and C by the frame centre's displacement. A, B and C
        /// handles move only their own point. D is the midpoint of B and C, so dragging it moves B
        /// and C together by D's displacement; e.g. B (50, 40), C (90, 80), D dragged from (70, 60)
        /// to (80, 60) gives B (60, 40) and C (100, 80).
        /// </summary>
        public (PixelCoordinates? APixelCoordinates, PixelCoordinates? BPixelCoordinates, PixelCoordinates? CPixelCoordinates) CalculatePixelCoordinates(
            IPitchforkRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates)
        {
            var a = renderingModel.ADotShape.PixelCoordinates;
            var b = renderingModel.BDotShape.PixelCoordinates;
            var c = renderingModel.CDotShape.PixelCoordinates;

            if (shape == renderingModel.PitchforkFrameShape)
            {
                var movingDelta = newCoordinates - renderingModel.PitchforkFrameShape.CenterPixelCoordinates;
                return (a + movingDelta, b + movingDelta, c + movingDelta);
            }

            if (shape == renderingModel.ADotShape)
            {
                return (newCoordinates, b, c);
            }

            if (shape == renderingModel.BDotShape)
            {
                return (a, newCoordinates, c);
            }

            if (shape == renderingModel.CDotShape)
            {
                return (a, b, newCoordinates);
            }

            if (shape == renderingModel.DDotShape)
            {
                var movingDelta = newCoordinates - renderingModel.DDotShape.PixelCoordinates;
                return (a, b + movingDelta, c + movingDelta);
            }

            return (null, null, null);
        }

        /// <summary>
        /// While the pitchfork is being placed, the points not placed yet follow the finger: placing
        /// A puts all three points there, placing B puts B and C there, placing C moves only C.
        /// </summary>
        public (PixelCoordinates? APixelCoordinates, PixelCoordinates? BPixelCoordinates, PixelCoordinates? CPixelCoordinates) CalculatePixelCoordinatesForPrototype(
            IPitchforkRenderingModel renderingModel, IShape shape, PixelCoordinates newCoordinates)
        {
            if (shape == renderingModel.ADotShape)
            {
                return (newCoordinates, newCoordinates, newCoordinates);
            }

            if (shape == renderingModel.BDotShape)
            {
                return (renderingModel.ADotShape.PixelCoordinates, newCoordinates, newCoordinates);
            }

            if (shape == renderingModel.CDotShape)
            {
                return (renderingModel.ADotShape.PixelCoordinates, renderingModel.BDotShape.PixelCoordinates, newCoordinates);
            }

            return (null, null, null);
        }
    }
}
