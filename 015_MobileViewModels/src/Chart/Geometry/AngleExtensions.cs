/*
 * Converts angles between degrees and radians, and shifts a radian angle up by one full turn of 2π
 * when it is negative or below a given start angle. Each shift adds 2π at most once, so -5π
 * becomes -3π.
 */
namespace Mobile.ViewModels.Chart.Geometry;

public static class AngleExtensions
{
    public static double DegreesToRadians(this double angleInDegrees)
    {
        return angleInDegrees * (Math.PI / 180d);
    }

    public static double RadiansToDegrees(this double angleInRadians)
    {
        return angleInRadians * (180d / Math.PI);
    }

    public static double ConvertAngleToPositiveAngleIfNeeded(this double angleInRadians)
    {
        return angleInRadians >= 0d ? angleInRadians : angleInRadians + 2d * Math.PI;
    }

    public static double MoveAngleAboveStartAngle(this double angleInRadians, double startAngle)
    {
        return angleInRadians < startAngle ? angleInRadians + 2d * Math.PI : angleInRadians;
    }
}
