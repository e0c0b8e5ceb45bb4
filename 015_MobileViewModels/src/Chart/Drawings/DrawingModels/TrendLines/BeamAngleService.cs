/*
 * Produces and refreshes the angle label drawn with beam-style lines. The angle is measured from
 * the start to the end pixel coordinates, rounded to whole degrees, and the label's alignment is
 * chosen from the direction of the segment. New labels come from CreateTextShape. Existing ones
 * are re-anchored to the end or middle marker and recomputed through Adjust, while AdjustTextShape
 * only syncs visibility and colour from the drawing.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.TrendLines;

/// <summary>
/// Calculates angle of the beam relative to the X axis
/// </summary>
[Export(typeof(IBeamAngleService))]
public class BeamAngleService : IBeamAngleService
{
    /// <summary>
    /// Touches only visibility and colour; the text and position stay as they were.
    /// </summary>
    public void AdjustTextShape<T>(ITextShape textShape, T drawingWithAngle) where T : IUIThreadDrawing, IDrawingWithShowAngleOption
    {
        textShape.IsVisible = drawingWithAngle.ShowAngle;
        textShape.Argb = drawingWithAngle.Argb;
    }

    /// <summary>
    /// Call after the line model has moved, since the label copies the end marker's current
    /// position.
    /// </summary>
    public void AdjustTextShapeToEndPoint(ITextShape textShape, IThreePointsLineModel sourceLine)
    {
        textShape.PixelCoordinates = sourceLine.EndMarkerShape.PixelCoordinates;
        Adjust(textShape, sourceLine);
    }

    public void AdjustTextShapeToMiddlePoint(ITextShape textShape, IThreePointsLineModel sourceLine)
    {
        textShape.PixelCoordinates = sourceLine.MiddleMarkerShape.PixelCoordinates;
        Adjust(textShape, sourceLine);
    }

    /// <summary>
    /// Beams anchor the label at the end point.
    /// </summary>
    public ITextShape CreateTextShape(
        PixelCoordinates startPixelCoordinates,
        PixelCoordinates endPixelCoordinates,
        IUIThreadBeamBase beam)
    {
        return CreateTextShape(startPixelCoordinates, endPixelCoordinates, beam, endPixelCoordinates);
    }

    public ITextShape CreateTextShape(
        PixelCoordinates startPixelCoordinates,
        PixelCoordinates endPixelCoordinates,
        IUIThreadEquidistantPriceChannel uiThreadEquidistantPriceChannel)
    {
        // Equidistant price channels anchor the label midway between the two points, e.g. (100,
        // 40) and (300, 80) give (200, 60).
        var pixelCoordinates = (startPixelCoordinates + endPixelCoordinates) / 2;
        return CreateTextShape(startPixelCoordinates, endPixelCoordinates, uiThreadEquidistantPriceChannel, pixelCoordinates);
    }

    private static ITextShape CreateTextShape<T>(
        PixelCoordinates startPixelCoordinates,
        PixelCoordinates endPixelCoordinates,
        T uiThreadDrawing, PixelCoordinates pixelCoordinates) where T : IUIThreadDrawing, IDrawingWithShowAngleOption
    {
        // The label cannot be dragged on its own, and its offset radius is 7 scale units converted
        // to pixels.
        return new TextShape(pixelCoordinates, ShapeMovingInteractionKind.None)
        {
            Text = CalculateFormattedAngle(startPixelCoordinates, endPixelCoordinates),
            VerticalAlignment = CalculateTextVerticalAlignment(startPixelCoordinates, endPixelCoordinates),
            HorizontalAlignment = CalculateTextHorizontalAlignment(startPixelCoordinates, endPixelCoordinates),
            OffsetRadiusInPixels = 7.ToPixels().ToFloat(),
            IsVisible = uiThreadDrawing.ShowAngle,
            Argb = uiThreadDrawing.Argb
        };
    }

    /// <summary>
    /// Changes text and alignment but not position, so callers set PixelCoordinates first.
    /// </summary>
    private static void Adjust(ITextShape textShape, IThreePointsLineModel sourceLine)
    {
        textShape.Text = CalculateFormattedAngle(sourceLine.LineShape.StartPixelCoordinates, sourceLine.LineShape.EndPixelCoordinates);
        textShape.VerticalAlignment = CalculateTextVerticalAlignment(sourceLine.LineShape.StartPixelCoordinates, sourceLine.LineShape.EndPixelCoordinates);
        textShape.HorizontalAlignment = CalculateTextHorizontalAlignment(sourceLine.LineShape.StartPixelCoordinates, sourceLine.LineShape.EndPixelCoordinates);
    }

    private static TextShapeVerticalAlignment CalculateTextVerticalAlignment(PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates)
    {
        // Above when start Y exceeds end Y, e.g. start Y 100, end Y 40 gives 60; equal Y falls to
        // Below.
        if (startCoordinates.Y - endCoordinates.Y > 0)
        {
            return TextShapeVerticalAlignment.Above;
        }

        return TextShapeVerticalAlignment.Below;
    }

    private static TextShapeHorizontalAlignment CalculateTextHorizontalAlignment(PixelCoordinates startCoordinates,
        PixelCoordinates endCoordinates)
    {
        // Right only when start X exceeds end X; equal X gives Left.
        if (startCoordinates.X - endCoordinates.X > 0)
        {
            return TextShapeHorizontalAlignment.Right;
        }

        return TextShapeHorizontalAlignment.Left;
    }

    private static string CalculateFormattedAngle(PixelCoordinates start, PixelCoordinates end)
    {
        // "N0" rounds to a whole number using current culture formatting, so 45.6 becomes "46°".
        return SegmentMath.CalculateAngelBetweenVectorAndXAxis(new Segment(start, end)).ToString("N0") + "°";
    }
}
