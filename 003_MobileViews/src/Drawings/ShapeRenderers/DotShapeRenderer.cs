/*
 * Draws the control dots of a chart drawing according to selection, activity and lock state. A dot
 * that is neither selected nor active draws nothing. A merely selected dot is a small filled
 * circle. An active dot without an anchor kind is handed to IActiveDotRenderer. An active dot with
 * an anchor kind gets a translucent aura, a thin outline and, unless locked, a pair of triangles
 * along the axis its anchor implies, with the small dot drawn last. Locked active dots use
 * ChartConstants.LockedAuraArgb instead of the shape colour.
 */
using Core.Container;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

[Export(InstanceKind.Transitive, typeof(IDotShapeRenderer))]
public sealed class DotShapeRenderer : IDotShapeRenderer
{
    private const int SelectedDotRadiusInDiu = 3;
    private const int ActiveDotRadiusInPixelsInDiu = 15;
    private const int TriangleHeightInDiu = 4;

    /// <summary>
    /// Sizes are converted from DIU to pixels once in the constructor and reused on every Render
    /// call.
    /// </summary>
    private readonly float _activeDotRadiusInPixels;
    private readonly IActiveDotRenderer _activeDotRenderer;
    private readonly float _distanceFromCenterToStartOfTriangle;
    private readonly float _selectedDotRadiusInPixels;


    private readonly float _triangleHeight;

    public DotShapeRenderer(IActiveDotRenderer activeDotRenderer)
    {
        _selectedDotRadiusInPixels = SelectedDotRadiusInDiu.ToPixelsFloat();
        // The aura radius is 80% of 15 DIU, truncated to an int before conversion: 15 * 0.8 = 12
        // DIU.
        _activeDotRadiusInPixels = ((int)(ActiveDotRadiusInPixelsInDiu * 0.8)).ToPixelsFloat();

        // Triangles start 15 DIU from the centre, 3 DIU outside the 12 DIU aura circle, so they
        // sit just beyond it.
        _distanceFromCenterToStartOfTriangle = ActiveDotRadiusInPixelsInDiu.ToPixelsFloat();
        _triangleHeight = TriangleHeightInDiu.ToPixelsFloat();

        _activeDotRenderer = activeDotRenderer;
    }

    public void Render(IDotShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isActive,
        bool isLocked)
    {
        // When isSelected is true and isActive is false, the method falls through to the small
        // selected dot at the end.
        if (!isSelected && !isActive) return;

        var canvas = drawingArgs.PixelCanvas;
        var pixelCoordinates = shape.PixelCoordinates;

        if (isActive)
        {
            var argb = isLocked ? ChartConstants.LockedAuraArgb : shape.Argb;
            var anchorKind = shape.AnchorKind;

            // With no anchor kind the delegated renderer does all the drawing, and the return
            // skips the aura, triangles and centre dot below.
            if (!anchorKind.HasValue)
            {
                _activeDotRenderer.Render(drawingArgs, pixelCoordinates, argb);
                return;
            }

            //Draw aura
            canvas.DrawCircle(pixelCoordinates, _activeDotRadiusInPixels,
                new PaintKey(argb.WithAlpha(77), type: FillType.Fill));

            //Draw circle
            canvas.DrawCircle(pixelCoordinates, _activeDotRadiusInPixels,
                new PaintKey(argb, 1.ToPixelsFloat(), FillType.Stroke));

            var trianglesPaintKey = new PaintKey(argb, type: FillType.Fill);
            var xFloat = pixelCoordinates.X.ToFloat();
            var yFloat = pixelCoordinates.Y.ToFloat();

            // A locked dot keeps its aura, outline and centre dot but loses the direction
            // triangles.
            if (!isLocked)
            {
                switch (anchorKind)
                {
                    // Left and Right anchors place the triangles along the y axis, and Top and
                    // Bottom anchors place them along the x axis. Any other anchor value draws no
                    // triangles.
                    case AnchorKind.Left or AnchorKind.Right:
                        DrawVerticalTriangles(xFloat, yFloat, canvas, trianglesPaintKey);
                        break;
                    case AnchorKind.Top or AnchorKind.Bottom:
                        DrawHorizontalTriangles(yFloat, xFloat, canvas, trianglesPaintKey);
                        break;
                }
            }

            var selectedPaint = new PaintKey(argb, type: FillType.Fill);

            // Drawn after the aura, outline and triangles so the small centre dot sits on top of
            // them.
            canvas.DrawCircle(pixelCoordinates, _selectedDotRadiusInPixels, selectedPaint);

            return;
        }

        //it is selected
        var paint = new PaintKey(shape.Argb, type: FillType.Fill);
        canvas.DrawCircle(pixelCoordinates, _selectedDotRadiusInPixels, paint);
    }

    /// <summary>
    /// Each triangle has a base edge perpendicular to the x axis at the start distance from the
    /// centre, spanning ± the triangle height in y, with its apex a further triangle height
    /// outward. Taking 1 DIU as 1 px, centre (100, 50) gives (85, 46), (85, 54), (81, 50) and (115,
    /// 46), (115, 54), (119, 50).
    /// </summary>
    private void DrawHorizontalTriangles(float yFloat, float xFloat, IPixelCanvas canvas,
        PaintKey trianglesPaintKey)
    {
        var topTriangleY = yFloat + _triangleHeight;
        var bottomTriangleY = yFloat - _triangleHeight;

        var XLeft = xFloat - _distanceFromCenterToStartOfTriangle;
        var rightPoint = new PointF(XLeft, bottomTriangleY);
        canvas.DrawClosedPath([
            rightPoint,
            new PointF(XLeft, topTriangleY),
            new PointF(XLeft - _triangleHeight, yFloat)
        ], trianglesPaintKey);

        var XRight = xFloat + _distanceFromCenterToStartOfTriangle;
        var leftPoint = new PointF(XRight, bottomTriangleY);
        canvas.DrawClosedPath([
            leftPoint,
            new PointF(XRight, topTriangleY),
            new PointF(XRight + _triangleHeight, yFloat)
        ], trianglesPaintKey);
    }

    /// <summary>
    /// This mirrors DrawHorizontalTriangles with the axes swapped. Taking 1 DIU as 1 px, centre
    /// (100, 50) gives (96, 65), (104, 65), (100, 69) and (96, 35), (104, 35), (100, 31).
    /// </summary>
    private void DrawVerticalTriangles(float xFloat, float yFloat, IPixelCanvas canvas, PaintKey trianglesPaintKey)
    {
        var leftTriangleX = xFloat - _triangleHeight;
        var rightTriangleX = xFloat + _triangleHeight;

        var topPoint = new PointF(leftTriangleX, yFloat + _distanceFromCenterToStartOfTriangle);
        canvas.DrawClosedPath([
            topPoint,
            new PointF(rightTriangleX, yFloat + _distanceFromCenterToStartOfTriangle),
            new PointF(xFloat, yFloat + _distanceFromCenterToStartOfTriangle + _triangleHeight)
        ], trianglesPaintKey);

        var bottomPoint = new PointF(leftTriangleX, yFloat - _distanceFromCenterToStartOfTriangle);
        canvas.DrawClosedPath([
            bottomPoint,
            new PointF(rightTriangleX, yFloat - _distanceFromCenterToStartOfTriangle),
            new PointF(xFloat, yFloat - _distanceFromCenterToStartOfTriangle - _triangleHeight)
        ], trianglesPaintKey);
    }
}
