/*
 * Abstracts the pixel surface the chart drawers paint on. Each draw call takes geometry in pixels
 * plus a PaintKey, passed by read-only reference, which carries colour, width, fill type, dash and
 * text style. The measuring calls (GetBounds, GetMaxTextBounds, GetImageWidth and GetImageHeight)
 * let callers size an element before drawing it. VerticalLineRenderer, for instance, measures its
 * text first and then places its label from that result.
 */
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.Views.Canvas;

public interface IPixelCanvas
{
    float Height { get; }

    float Width { get; }

    /// <summary>
    /// Returns an IDisposable, so a group of draw calls can be scoped with a using block.
    /// </summary>
    IDisposable DrawBatch();

    void DrawLine(float x0, float y0, float x1, float y1, in PaintKey paintKey);

    void DrawGradient(PointF[] points, Argb gradientStartArgb, Argb gradientStopArgb);

    void DrawPath(PointF[] points, in PaintKey paintKey);

    void DrawClosedPath(PointF[] points, in PaintKey paintKey);

    void DrawComplexPath(IReadOnlyCollection<ISegment<PixelCoordinates>> segments, in PaintKey paintKey);

    void DrawMultiPath(IReadOnlyCollection<PointF[]> pointsCollection, in PaintKey paintKey);

    void DrawRect(in Bounds rectangleBounds, in PaintKey paintKey);

    void DrawRoundRect(in Bounds rectangleBounds, float cornerRadius, in PaintKey paintKey);

    void DrawCircle(float x, float y, float radius, in PaintKey paintKey);

    void DrawArcs(IReadOnlyCollection<ArcSegment> segments, in PaintKey paintKey);

    void DrawText(string text, float x, float y, in PaintKey paintKey);

    void DrawTextMultiline(string text, Bounds bound, in PaintKey paintKey);

    Bounds GetBounds();

    /// <summary>
    /// VerticalLineRenderer passes the same text PaintKey here and to DrawText, so measuring and
    /// drawing use one text size.
    /// </summary>
    Bounds GetMaxTextBounds(string text, in PaintKey paintKey);

    /// <summary>
    /// Текст может быть розным по высоте, так как пересекает одну или две линии сетки. Необходимо вычислить правильный
    /// <see cref="Bounds"/> текста для отрисовки бабла числового якоря в соответствии с линиями сетки.
    /// </summary>
    Bounds GetBubbleTextBounds(string text, in PaintKey paintKey);

    void FillBetweenArcs(float x, float y, float innerRadius, float radius, bool positive, in PaintKey paintKey);

    void DrawImage(ShapeInterIcons image, float x, float y, in PaintKey paintKey);

    float GetImageWidth(ShapeInterIcons image);

    float GetImageHeight(ShapeInterIcons image);
}
