/*
 * Draws a triangle frame shape on the pixel canvas. Render clips the three pixel corners to the
 * canvas with LinearDrawingCuttingService.AdjustTriangle and converts them to PointF. It then
 * draws that same closed path up to three times in order: the fill when fill opacity is above
 * zero, a wide translucent aura when selected, and the stroke last so it lies on top. Each call
 * builds its paint keys from the shape's fill and line parameters, except the locked aura, which
 * is one shared static key. The Export attribute registers the class under ITriangleFrameRenderer.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

[Export(typeof(ITriangleFrameRenderer))]
public sealed class TriangleFrameRenderer : ITriangleFrameRenderer
{
    /// <summary>
    /// Static initializers run in textual order, so these widths must stay above
    /// _lockedAuraPaintKey, which reads _auraWidthInPixels. Placed below it, that field would still
    /// be 0.
    /// </summary>
    private static readonly float _auraWidthInPixels = 21.ToPixelsFloat();
    private static readonly float _lockedAuraWidthInPixels = 12.ToPixelsFloat();

    /// <summary>
    /// Locked selections use this fixed color and the narrower 12-unit width instead of the line's
    /// color.
    /// </summary>
    private static readonly PaintKey _lockedAuraPaintKey = new PaintKey(
        color: ChartConstants.LockedAuraArgb,
        width: _lockedAuraWidthInPixels,
        fillType: FillType.Stroke,
        isAntialias: true,
        continuityBetweenBlocks: 0,
        lineType: default,
        cap: Cap.Round,
        useMiterLimit: false,
        colorFilterSettings: default,
        miterLimit: _auraWidthInPixels,
        lineJoin: LineJoin.Miter,
        clipByCurrentRenderShapeArea: false,
        useTextDynamicSize: false);

    public void Render(
        ITriangleFrameShape triangleFrameShape,
        in DrawingsRendererArgs drawingsRendererArgs,
        bool isSelected,
        bool isLocked)
    {
        var sourcePixelPointA = triangleFrameShape.PixelACoordinates;
        var sourcePixelPointB = triangleFrameShape.PixelBCoordinates;
        var sourcePixelPointC = triangleFrameShape.PixelCCoordinates;
        // The clipped path is computed once and reused by every draw call below.
        var pixelPointsOfClosedPath = LinearDrawingCuttingService.AdjustTriangle(
            sourcePixelPointA,
            sourcePixelPointB,
            sourcePixelPointC,
            drawingsRendererArgs.PixelCanvas).Select(c => c.ToPointF()).ToArray();

        // Zero fill opacity skips the fill pass entirely.
        if (triangleFrameShape.FillParameters.OpacityPercent > 0)
        {
            var fillPaintKey = CreateFillPaintKey(triangleFrameShape);
            drawingsRendererArgs.PixelCanvas.DrawClosedPath(pixelPointsOfClosedPath, in fillPaintKey);
        }

        if (isSelected)
        {
            // A selected shape gets an aura drawn under the stroke, and a locked one uses the
            // shared locked paint.
            var auraPaintKey = isLocked ? _lockedAuraPaintKey : CreateUnlockedAuraPaint(triangleFrameShape.LineParameters);
            drawingsRendererArgs.PixelCanvas.DrawClosedPath(pixelPointsOfClosedPath, in auraPaintKey);
        }

        var strokePaintKey = CreateLinePaintKey(triangleFrameShape.LineParameters);
        drawingsRendererArgs.PixelCanvas.DrawClosedPath(pixelPointsOfClosedPath, in strokePaintKey);
    }

    private static PaintKey CreateLinePaintKey(LineParameters lineParameters)
    {
        var lineType = GetLineType(lineParameters.Dash);
        // Opacity percent maps to alpha as percent*255/100: 50 gives 127 after the byte cast, and
        // 100 gives 255. The width converts WidthInDiu to pixels and narrows it to float.
        return new PaintKey(
            lineParameters.Argb.WithAlpha((byte)(lineParameters.OpacityPercent * 255 / 100)),
            (float)lineParameters.WidthInDiu.ToPixels(),
            FillType.Stroke,
            isAntialias: true,
            continuityBetweenBlocks: 0,
            lineType,
            cap: null,
            useMiterLimit: false,
            colorFilterSettings: default,
            miterLimit: 0f,
            lineJoin: LineJoin.Miter,
            clipByCurrentRenderShapeArea: false,
            useTextDynamicSize: false);
    }


    private static LineType GetLineType(int dash)
    {
        // A dash of 0 selects the default LineType, and any other value builds a dash pattern from
        // it.
        if (dash == 0)
        {
            return default(LineType);
        }

        return LineType.Dash(dash);
    }

    private static PaintKey CreateFillPaintKey(ITriangleFrameShape triangleFrameShape)
    {
        // Fill uses the fill parameters' color with the same percent-to-alpha mapping as the line,
        // and width 0 because nothing is stroked.
        return new PaintKey(
            triangleFrameShape.FillParameters.Argb.WithAlpha((byte)(triangleFrameShape.FillParameters.OpacityPercent * 255 / 100)),
            width: 0f,
            fillType: FillType.Fill,
            isAntialias: true,
            continuityBetweenBlocks: 0,
            lineType: default,
            cap: null,
            useMiterLimit: false,
            colorFilterSettings: default,
            miterLimit: 0f,
            lineJoin: LineJoin.Miter,
            clipByCurrentRenderShapeArea: false,
            useTextDynamicSize: false);
    }

    private static PaintKey CreateUnlockedAuraPaint(LineParameters lineParameters)
    {
        // The unlocked aura keeps the line color at a fixed alpha of 77, about 30% of 255, with
        // the 21-unit width and round caps.
        return new PaintKey(
            lineParameters.Argb.WithAlpha(77),
            _auraWidthInPixels,
            FillType.Stroke,
            isAntialias: true,
            continuityBetweenBlocks: 0,
            lineType: default,
            cap: Cap.Round,
            useMiterLimit: false,
            colorFilterSettings: default,
            miterLimit: _auraWidthInPixels,
            lineJoin: LineJoin.Miter,
            clipByCurrentRenderShapeArea: false,
            useTextDynamicSize: false);
    }
}
