/*
 * Immutable pixel rectangle built from four edges or from a corner plus a size. It offers hit
 * tests that work with either edge order, with optional tolerance, and value equality over all
 * four coordinates.
 */
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Geometry;

/// <summary>
/// An axis-aligned rectangle in pixels. The default value is Empty: every coordinate zero.
/// </summary>
public readonly struct Bounds : IEquatable<Bounds>
{
    public static readonly Bounds Empty = default;

    private Bounds(double left, double top, double right, double bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public double Left { get; }

    public double Top { get; }

    public double Right { get; }

    public double Bottom { get; }

    public double Width => Right - Left;

    public double Height => Bottom - Top;

    /// <summary>
    /// True for any zero-size rectangle, not only Empty. Example: edges (5, 5, 5, 5) give width 0
    /// and height 0, so IsEmpty is true while the value differs from Empty.
    /// </summary>
    public bool IsEmpty => Width == 0 && Height == 0;

    public static Bounds CreateByRectCoordinates(double left, double top, double right, double bottom) =>
        new(left, top, right, bottom);

    /// <summary>
    /// Example: left 10, top 20, width 30, height 40 give right 40 and bottom 60. A negative width
    /// yields Right below Left, which Contains still handles.
    /// </summary>
    public static Bounds CreateByCoordinateAndSize(double left, double top, double width, double height) =>
        new(left, top, left + width, top + height);

    /// <summary>
    /// Edges count as inside. Works whichever of Top and Bottom is the smaller value.
    /// </summary>
    public bool Contains(double x, double y) => Contains(x, y, 0);

    public bool Contains(PixelCoordinates point) => Contains(point.X, point.Y, 0);

    /// <summary>
    /// As Contains, with every side moved outward by tolerance pixels.
    /// </summary>
    public bool Contains(PixelCoordinates point, double tolerance) => Contains(point.X, point.Y, tolerance);

    private bool Contains(double x, double y, double tolerance)
    {
        // Example: Left 10, Right 0, tolerance 2 give minX -2 and maxX 12, so x = 12 counts as
        // inside.
        var minX = Math.Min(Left, Right) - tolerance;
        var maxX = Math.Max(Left, Right) + tolerance;
        var minY = Math.Min(Top, Bottom) - tolerance;
        var maxY = Math.Max(Top, Bottom) + tolerance;
        return x >= minX && x <= maxX && y >= minY && y <= maxY;
    }

    /// <summary>
    /// Uses double.Equals, which treats NaN as equal to NaN, so a rectangle with NaN edges equals
    /// itself.
    /// </summary>
    public bool Equals(Bounds other) =>
        Left.Equals(other.Left) && Top.Equals(other.Top) && Right.Equals(other.Right) && Bottom.Equals(other.Bottom);

    public override bool Equals(object? obj) => obj is Bounds other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);

    public static bool operator ==(Bounds left, Bounds right) => left.Equals(right);

    public static bool operator !=(Bounds left, Bounds right) => !left.Equals(right);

    public override string ToString() => $"({Left}, {Top}, {Right}, {Bottom})";
}
