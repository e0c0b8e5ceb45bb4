/*
 * Works with lines in the general form A·x + B·y + C = 0 over pixel coordinates. It finds
 * intersections, point-to-line distance and the foot of a perpendicular, and tells which side of a
 * line a point lies on.
 */
using System;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

public static class LineMath
{
    public static PixelCoordinates? CalculateLinesCrossPoint(Line line1, Line line2)
    {
        // Identical A and B coefficients mean parallel or coincident lines. Proportional
        // coefficients, such as (1,1) and (2,2), are caught instead by the zero determinant below.
        if (line1.A == line2.A && line1.B == line2.B) return null;

        // Cramer's rule. For x − y = 0 and x + y − 2 = 0, bottom = 1·1 − 1·(−1) = 2, x = −(0·1 −
        // (−2)(−1))/2 = 1 and y = −(1·(−2) − 1·0)/2 = 1, so the lines cross at (1,1).
        double bottom = line1.A * line2.B - line2.A * line1.B;
        if (bottom == 0)
            return null;

        double x = -(line1.C * line2.B - line2.C * line1.B) / bottom;
        double y = -(line1.A * line2.C - line2.A * line1.C) / bottom;
        return new PixelCoordinates(x, y);
    }

    public static double CalculateDistanceBetweenLineAndPoint(Line line, PixelCoordinates point)
    {
        return Math.Abs(line.A * point.X + line.B * point.Y + line.C) / Math.Sqrt(line.A * line.A + line.B * line.B);
    }

    public static PixelCoordinates? CalculateLineAndPerpendicularCrossPoint(Line line, PixelCoordinates point)
    {
        double numeratorLengthSquared = line.A * line.A + line.B * line.B;
        if (numeratorLengthSquared == 0)
            return null;

        double x = (line.B * (line.B * point.X - line.A * point.Y) - line.A * line.C) / numeratorLengthSquared;
        double y = (line.A * (-line.B * point.X + line.A * point.Y) - line.B * line.C) / numeratorLengthSquared;
        return new PixelCoordinates(x, y);
    }

    public static bool DoesPointBelongToLine(Line line, PixelCoordinates point)
    {
        // The tolerance applies to the unnormalized expression, so its meaning in pixels depends
        // on the size of A and B.
        return Math.Abs(line.A * point.X + line.B * point.Y + line.C) < 0.0001;
    }

    public static bool IsPointAboveLine(Line line, PixelCoordinates point)
    {
        return line.A * point.X + line.B * point.Y + line.C < 0;
    }

    public static bool IsPointBelowLine(Line line, PixelCoordinates point)
    {
        return line.A * point.X + line.B * point.Y + line.C > 0;
    }

    public static bool IsPointBetweenTwoLines(Line line1, Line line2, PixelCoordinates boundsCenterPoint)
    {
        // True when exactly one of the two lines has the point on its negative side. A point lying
        // exactly on a line counts as not above it.
        return IsPointAboveLine(line1, boundsCenterPoint) ^ IsPointAboveLine(line2, boundsCenterPoint);
    }
}
