namespace Core.Tools.Chart;

public static class PointFExtensions
{
    private const float Tolerance = 0.001f;

    /// <summary>
    /// True when the two points are the same pixel position, allowing for float rounding.
    /// </summary>
    public static bool Equal(this PointF point, PointF other)
    {
        return Math.Abs(point.X - other.X) < Tolerance && Math.Abs(point.Y - other.Y) < Tolerance;
    }
}
