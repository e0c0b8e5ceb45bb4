/*
 * Draws the oblique levels of a pitchfork: first the translucent bands between neighbouring
 * levels, then every level's two rays at full strength over them. Bands are built per side,
 * pairing positive rays with positive rays and negative rays with negative ones, and each band is
 * clipped to the canvas before it is filled. The rays go through the injected ray renderer, always
 * as unselected and unlocked, so levels never show a halo.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.Views.Canvas;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Drawings.ShapeRenderers.BoundsAdjusting;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// The levels of a pitchfork. Each level is a pair of rays on both sides of the median; the bands
/// between neighbouring levels (on each side) are shaded in the colour of the outer level.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IObliqueLevelsRenderer))]
public sealed class ObliqueLevelsRenderer : IObliqueLevelsRenderer
{
    private readonly IRayShapeRenderer _rayShapeRenderer;

    public ObliqueLevelsRenderer(IRayShapeRenderer rayShapeRenderer)
    {
        _rayShapeRenderer = rayShapeRenderer;
    }

    public void Render(IReadOnlyList<IObliqueLevelRenderingModel> levels, int opacityPercent, in DrawingsRendererArgs drawingArgs)
    {
        // A null or empty list draws nothing; there is no bounds check here, so the caller makes
        // it, as PitchforkRenderer does.
        if (levels == null || levels.Count == 0)
            return;

        if (opacityPercent > 0)
        {
            // Sorting by Percentage makes ordered[i - 1] the inner level and ordered[i] the outer
            // level of each band, so a band takes the colour of its higher-percentage level.
            var ordered = levels.OrderBy(level => level.Percentage).ToArray();
            for (var i = 1; i < ordered.Length; i++)
            {
                FillBetweenRays(ordered[i - 1].PositiveRayShape, ordered[i].PositiveRayShape, opacityPercent, drawingArgs.PixelCanvas);
                FillBetweenRays(ordered[i - 1].NegativeRayShape, ordered[i].NegativeRayShape, opacityPercent, drawingArgs.PixelCanvas);
            }
        }

        foreach (var level in levels)
        {
            _rayShapeRenderer.Render(level.PositiveRayShape, drawingArgs, false, false);
            _rayShapeRenderer.Render(level.NegativeRayShape, drawingArgs, false, false);
        }
    }

    private static void FillBetweenRays(IRayShape inner, IRayShape outer, int opacityPercent, IPixelCanvas canvas)
    {
        // Both rays are run out to the canvas edge; if either one finds no edge point, this band
        // is skipped.
        var innerEnd = CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(inner.StartPixelCoordinates, inner.Direction, canvas);
        var outerEnd = CalculateRayEndPixelCoordinatesService.CalculateRayEndPixelCoordinates(outer.StartPixelCoordinates, outer.Direction, canvas);
        if (innerEnd is null || outerEnd is null)
            return;

        // The band is left open at its far end only, so it starts at the two ray starts and runs
        // on to the canvas edge.
        var path = LinearDrawingCuttingService.AdjustFillingBetweenLines(
                inner.StartPixelCoordinates,
                innerEnd.Value,
                outer.StartPixelCoordinates,
                outerEnd.Value,
                extendInfinitelyToStart: false,
                extendInfinitelyToEnd: true,
                canvas)
            .Select(point => point.ToPointF())
            .ToArray();

        // Clipping can leave fewer than three points, which enclose no area, so nothing is filled.
        if (path.Length < 3)
            return;

        // opacityPercent becomes the alpha applied to the outer ray's colour.
        var paintKey = new PaintKey(outer.LineParameters.Argb.WithAlpha(DrawingPaintKeys.ToAlpha(opacityPercent)), fillType: FillType.Fill);
        canvas.DrawClosedPath(path, in paintKey);
    }
}
