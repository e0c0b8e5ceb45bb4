/*
 * Draws only the halo of a price channel's two lines, never the lines themselves, and only while
 * the channel is selected. Each line may be run out to the canvas edge, is then clipped to the
 * canvas, and is drawn with one shared aura paint.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.EquidistantPriceChannel;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The halo of a selected price channel: both channel lines, extended to the canvas edge when the
/// channel extends to infinity.
/// </summary>
[Export(InstanceKind.Transitive, typeof(ILineAuraRenderer))]
public sealed class LineAuraRenderer : ILineAuraRenderer
{
    public void Render(IPixelCanvas canvas, IEquidistantPriceChannelFrameShape frameShape, bool isSelected, bool isLocked)
    {
        // An unselected channel, or one without LineParameters, draws nothing, since the aura
        // paint is derived from those parameters.
        if (!isSelected || frameShape.LineParameters == null)
            return;

        var auraPaintKey = DrawingPaintKeys.Aura(frameShape.LineParameters, isLocked);
        DrawAura(canvas, frameShape.MainStartPixelCoordinates, frameShape.MainEndPixelCoordinates, frameShape.ExtendToInfinity, auraPaintKey);
        DrawAura(canvas, frameShape.AdditionalStartPixelCoordinates, frameShape.AdditionalEndPixelCoordinates, frameShape.ExtendToInfinity, auraPaintKey);
    }

    private static void DrawAura(IPixelCanvas canvas, PixelCoordinates start, PixelCoordinates end, bool extendToInfinity, PaintKey paintKey)
    {
        if (extendToInfinity)
        {
            // Here the ray runs from start through end; if no edge point is found, the original
            // end is kept and a plain segment is drawn.
            end = CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(start, end, canvas) ?? end;
        }

        // A segment that clips to nothing is skipped, and the other channel line is still tried.
        var (adjustedStart, adjustedEnd) = LinearDrawingCuttingService.AdjustLine(start, end, canvas);
        if (adjustedStart is null || adjustedEnd is null)
            return;

        canvas.DrawLine(adjustedStart.Value.X.ToFloat(), adjustedStart.Value.Y.ToFloat(), adjustedEnd.Value.X.ToFloat(), adjustedEnd.Value.Y.ToFloat(), in paintKey);
    }
}
