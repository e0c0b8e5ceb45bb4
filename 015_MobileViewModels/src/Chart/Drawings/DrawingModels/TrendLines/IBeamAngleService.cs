/*
 * Declares how the angle text shape of beam-like drawings is created and positioned.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Geometry;
using Mobile.ViewModels.Extensions;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

public interface IBeamAngleService
{
    /// <summary>
    /// Generic, so any UI-thread drawing that also offers the show-angle option can be passed,
    /// whatever its concrete type.
    /// </summary>
    void AdjustTextShape<T>(ITextShape textShape, T drawingWithAngle) where T : IUIThreadDrawing, IDrawingWithShowAngleOption;
    /// <summary>
    /// The end-point and middle-point variants anchor the text to different markers of the same
    /// three-point line.
    /// </summary>
    void AdjustTextShapeToEndPoint(ITextShape textShape, IThreePointsLineModel sourceLine);
    void AdjustTextShapeToMiddlePoint(ITextShape textShape, IThreePointsLineModel sourceLine);
    /// <summary>
    /// Two overloads cover beam bases and equidistant price channels; both take start and end pixel
    /// coordinates.
    /// </summary>
    ITextShape CreateTextShape(PixelCoordinates startPixelCoordinates, PixelCoordinates endPixelCoordinates, IUIThreadBeamBase beam);
    ITextShape CreateTextShape(PixelCoordinates startPixelCoordinates, PixelCoordinates endPixelCoordinates, IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel);
}
