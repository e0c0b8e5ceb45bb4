/*
 * Immutable displacement between two pixel points that can be scaled by multiplying or dividing.
 */
using System.Diagnostics;

namespace Mobile.Domain.Geometry;

[DebuggerDisplay("{DeltaX}, {DeltaY}")]
public readonly struct PixelDelta(double deltaX, double deltaY)
{
    public double DeltaX { get; } = deltaX;
    public double DeltaY { get; } = deltaY;

    /// <summary>
    /// Euclidean length of the displacement; for example (3, 4) gives 5.
    /// </summary>
    public double Magnitude => Math.Sqrt(Math.Pow(DeltaX, 2) + Math.Pow(DeltaY, 2));

    public static PixelDelta operator *(PixelDelta delta, double number) => 
        new (delta.DeltaX * number, delta.DeltaY * number);
    
    public static PixelDelta operator /(PixelDelta delta, double number) => 
        new (delta.DeltaX / number, delta.DeltaY / number);
}
