/*
 * Marks each closing-deal point with a triangle, pointing up for buys and down for other sides,
 * sized in multiples of the bar width. Draw pairs points with pointsFs by index, so pointsFs needs
 * at least as many entries as points. Each triangle is built around its pixel point and shifted
 * back inside the right, bottom and top canvas edges. It is then drawn as an enlarged aura path
 * followed by the triangle path.
 */
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.Domain.Extensions;
using Mobile.Domain.Geometry;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.ClosingDealChart;

public class ClosingDealChartTrianglesDrawer
{
    public static void Draw(
        List<IClosingDealChartPointViewModel> points,
        IList<PointF> pointsFs,
        IPixelCanvas pixelCanvas,
        Argb triangleArgb,
        Argb auraArgb,
        float barWidthInPixels)
    {
        // The buy and sell keys are built alike, so the two sides differ only in orientation. The
        // aura key is seven bar widths wide.
        var sellPaintKey = new PaintKey(triangleArgb, barWidthInPixels, FillType.Fill);
        var buyPaintKey = new PaintKey(triangleArgb, barWidthInPixels, FillType.Fill);
        var auraPaintKey = new PaintKey(auraArgb, barWidthInPixels * 7f, FillType.Fill);

        for (var i = 0; i < points.Count; i++)
            DrawTriangle(pixelCanvas, points[i], pointsFs[i], barWidthInPixels, buyPaintKey, sellPaintKey, auraPaintKey);
    }

    private static void DrawTriangle(
        IPixelCanvas pixelCanvas,
        IClosingDealChartPointViewModel point,
        PointF pointFs,
        float barWidthInPixels,
        PaintKey buyTrianglePaintKey,
        PaintKey sellTrianglePaintKey,
        PaintKey auraPaintKey)
    {
        if (point.TradeSide == TradeSide.Buy)
        {
            DrawTriangle(true, pixelCanvas, barWidthInPixels, buyTrianglePaintKey, auraPaintKey, pointFs.X, pointFs.Y);
        }
        else
        {
            DrawTriangle(false, pixelCanvas, barWidthInPixels, sellTrianglePaintKey, auraPaintKey, pointFs.X, pointFs.Y);
        }
    }

    private static void DrawTriangle(
        bool isPositive,
        IPixelCanvas canvas,
        float barWidthInPixels,
        PaintKey paintKey,
        PaintKey auraPaintKey,
        float centerX,
        float centerY)
    {
        // height is the base width. The apex sits 10 bar widths from the centre and the base 6 bar
        // widths on the other side. Example: width 1, centre (100, 50), buy: apex (100, 40), base
        // corners (92, 56) and (108, 56).
        var height = 16f * barWidthInPixels;
        var triangleToppy = 10f * barWidthInPixels;
        var triangleBottomY = 6f * barWidthInPixels;

        var leftX = centerX - height / 2;
        var rightX = centerX + height / 2;

        // Y grows downward, since the top check compares with 0, so a buy triangle points up and a
        // sell triangle points down.
        var rightY = isPositive ? (centerY + triangleBottomY) : (centerY - triangleBottomY);
        var leftY = isPositive ? (centerY + triangleBottomY) : (centerY - triangleBottomY);
        var topY = isPositive ? centerY - triangleToppy : centerY + triangleToppy;

        // Each adjustment moves all three vertices by the same amount, which keeps the shape.
        // Bottom runs before top, so when both edges are crossed the top correction wins.
        AdjustCoordinatesIfOverlapsRightBorder(canvas, ref centerX, ref rightX, ref leftX);
        AdjustCoordinatesIfOverlapsBottomBorder(canvas, ref topY, ref rightY, ref leftY);
        AdjustCoordinatesIfOverlapsTopBorder(ref topY, ref rightY, ref leftY);

        var topPoint = new PointF(centerX, topY);
        var rightPoint = new PointF(rightX, rightY);
        var leftPoint = new PointF(leftX, leftY);

        DrawAura(isPositive, canvas, topPoint, rightPoint, leftPoint, auraPaintKey);

        canvas.DrawPath([topPoint, rightPoint, leftPoint, topPoint], paintKey);
    }

    private static void DrawAura(
        bool isPositive,
        IPixelCanvas canvas,
        PointF topPoint,
        PointF rightPoint,
        PointF leftPoint,
        PaintKey auraPaintKey)
    {
        // Each vertex is pushed 1 DIU further out: the apex away from the base, and the base
        // corners sideways and away from the apex. This yields a slightly larger triangle behind
        // the main one.
        var auraSize = 1.ToPixelsFloat();
        canvas.DrawPath([
            new PointF(topPoint.X, isPositive ? (topPoint.Y - auraSize) : (topPoint.Y + auraSize)),
            new PointF(rightPoint.X + auraSize, isPositive ? (rightPoint.Y + auraSize) : (rightPoint.Y - auraSize)),
            new PointF(leftPoint.X - auraSize, isPositive ? (leftPoint.Y + auraSize) : (leftPoint.Y - auraSize)),
            new PointF(topPoint.X, isPositive ? (topPoint.Y - auraSize) : (topPoint.Y + auraSize)), // close path
        ], auraPaintKey);
    }

    private static void AdjustCoordinatesIfOverlapsTopBorder(ref float topY, ref float rightY, ref float leftY)
    {
        if (topY < 0)
        {
            // Example: a topY of -4 moves every vertex down by 4, so the apex lands on 0.
            var moveInPixels = -topY;
            rightY += moveInPixels;
            leftY += moveInPixels;
            topY += moveInPixels;
        }
    }

    private static void AdjustCoordinatesIfOverlapsBottomBorder(IPixelCanvas canvas, ref float topY, ref float rightY, ref float leftY)
    {
        if (canvas.Height < topY)
        {
            // Only the apex is compared with Height; all vertices shift up by its overflow.
            var moveInPixels = topY - canvas.Height;
            rightY -= moveInPixels;
            leftY -= moveInPixels;
            topY -= moveInPixels;
        }
    }

    private static void AdjustCoordinatesIfOverlapsRightBorder(IPixelCanvas canvas, ref float centerX, ref float rightX, ref float leftX)
    {
        if (canvas.Width < rightX)
        {
            // Example: Width 200 and rightX 208 shift every X left by 8, so the right corner
            // touches the edge.
            var moveInPixels = rightX - canvas.Width;
            rightX -= moveInPixels;
            leftX -= moveInPixels;
            centerX -= moveInPixels;
        }
    }
}
