/*
 * Writes bounds for logs as space-separated top, left, right, bottom, width and height.
 */
namespace Mobile.ViewModels.Chart.Geometry;

public static class BoundExtensions
{
    public static string FormatForLog(this Bounds bounds)
    {
        return $"{bounds.Top} {bounds.Left} {bounds.Right} {bounds.Bottom} {bounds.Width} {bounds.Height}";
    }
}
