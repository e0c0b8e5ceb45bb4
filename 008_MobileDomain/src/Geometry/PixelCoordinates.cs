/*
 * Immutable point in pixel space with value equality. The operators keep points and displacements
 * apart: point minus point gives a PixelDelta, and point plus or minus a delta gives a point.
 * Point plus point adds each component, and dividing by a number scales both components.
 */
using System.Diagnostics;

namespace Mobile.Domain.Geometry;

[DebuggerDisplay("{X}, {Y}")]
public readonly struct PixelCoordinates(double x, double y) : IEquatable<PixelCoordinates>
{
    public double X { get; } = x;
    public double Y { get; } = y;

    public static PixelCoordinates operator +(PixelCoordinates leftPoint, PixelCoordinates rightPoint) =>
        new(leftPoint.X + rightPoint.X, leftPoint.Y + rightPoint.Y);
    
    public static PixelDelta operator -(PixelCoordinates leftPoint, PixelCoordinates rightPoint) =>
        new(leftPoint.X - rightPoint.X, leftPoint.Y - rightPoint.Y);
    
    public static PixelCoordinates operator +(PixelCoordinates leftPoint, PixelDelta pixelDelta) =>
        new(leftPoint.X + pixelDelta.DeltaX, leftPoint.Y + pixelDelta.DeltaY);
    
    public static PixelCoordinates operator -(PixelCoordinates leftPoint, PixelDelta pixelDelta) =>
        new(leftPoint.X - pixelDelta.DeltaX, leftPoint.Y - pixelDelta.DeltaY);

    /// <summary>
    /// Normal double division applies, so dividing by zero gives infinity or NaN instead of
    /// throwing.
    /// </summary>
    public static PixelCoordinates operator /(PixelCoordinates point, double number) => 
        new (point.X / number, point.Y / number);
    
    /// <summary>
    /// Uses double.Equals, so comparison is exact with no tolerance, and NaN counts as equal to
    /// NaN. This keeps it consistent with GetHashCode.
    /// </summary>
    public bool Equals(PixelCoordinates other) => X.Equals(other.X) && Y.Equals(other.Y);
    public override bool Equals(object? obj) => obj is PixelCoordinates other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(X, Y);
    public static bool operator ==(PixelCoordinates left, PixelCoordinates right) => left.Equals(right);
    public static bool operator !=(PixelCoordinates left, PixelCoordinates right) => !left.Equals(right);
}
