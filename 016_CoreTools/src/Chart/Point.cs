namespace Core.Tools.Chart;

/// <summary>
/// A point with double coordinates, e.g. a position inside the colour picker's shade area (0..1 on each axis).
/// </summary>
public readonly struct Point : IEquatable<Point>
{
    public Point(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }

    public bool Equals(Point other) => X.Equals(other.X) && Y.Equals(other.Y);

    public override bool Equals(object obj) => obj is Point other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(X, Y);

    public static bool operator ==(Point left, Point right) => left.Equals(right);

    public static bool operator !=(Point left, Point right) => !left.Equals(right);

    public override string ToString() => $"({X}, {Y})";
}
