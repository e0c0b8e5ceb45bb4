namespace Core.Tools.Chart;

/// <summary>
/// A point in pixels on a chart canvas.
/// </summary>
public readonly record struct PointF(float X, float Y);
