using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public static class RayMath
{
    /// <summary>
    /// Solves start + t·direction on the line. When t = 0, the start point itself lies on the line.
    /// Example: start (0, 0), direction (1, 0) and line x - 5 = 0 give t = 5 and (5, 0).
    /// </summary>
    public static PixelCoordinates? CalculateCrossPointWithLine(Ray ray, Line line)
    {
        if (IsLineAndRayParallel(ray, line)) return null;

        double t = CalculateRayCrossPointParameter(ray, line);

        //The ray only works forward from the start point
        if (t < 0)
            return null;

        double x = ray.StartPoint.X + ray.Direction.XProjection * t;
        double y = ray.StartPoint.Y + ray.Direction.YProjection * t;
        return new PixelCoordinates(x, y);
    }

    /// <summary>
    /// Behind the start point, the nearest point of the ray is the start itself. Otherwise the
    /// result is the perpendicular distance. With start (0, 0) and direction (1, 0), (-3, 4) gives
    /// 5 and (3, 4) gives 4.
    /// </summary>
    public static double CalculateDistanceBetweenRayAndPoint(Ray ray, PixelCoordinates point)
    {
        double dx = point.X - ray.StartPoint.X;
        double dy = point.Y - ray.StartPoint.Y;
        //scalar product of 2 vectors shows amount of cosines between them
        double scalarProduct = ray.Direction.XProjection * dx + ray.Direction.YProjection * dy;
        //if this coefficient is negative, then angle between these vectors more than 90 degrees
        //and point does not belong to the ray
        if (scalarProduct < 0)
            return Math.Sqrt(dx * dx + dy * dy);

        //distance between point and ray stay like distance from this point to perpendicular
        //find vector product to point
        double vectorProduct = ray.Direction.XProjection * dy - ray.Direction.YProjection * dx;
        return Math.Abs(vectorProduct) /
               Math.Sqrt(ray.Direction.XProjection * ray.Direction.XProjection +
                         ray.Direction.YProjection * ray.Direction.YProjection);
    }

    private static bool IsLineAndRayParallel(Ray ray, Line line)
    {
        double denominator = line.A * ray.Direction.XProjection + line.B * ray.Direction.YProjection;
        return denominator == 0;
    }

    /// <summary>
    /// Call this only after IsLineAndRayParallel returns false, or the denominator is zero.
    /// </summary>
    private static double CalculateRayCrossPointParameter(Ray ray, Line line)
    {
        double numerator = -line.A * ray.StartPoint.X - line.B * ray.StartPoint.Y - line.C;
        double denominator = line.A * ray.Direction.XProjection + line.B * ray.Direction.YProjection;
        return numerator / denominator;
    }
}
