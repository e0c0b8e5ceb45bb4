namespace Mobile.Domain.Drawings.Selection;

/// <summary>
/// Represents different shapes in a selected Triangle.
/// </summary>
public enum TriangleSelectedShape
{
    /// <summary>
    /// A, B and C match PointA, PointB and PointC of IMainThreadTriangle by name.
    /// </summary>
    A = 0,
    B = 1,
    C = 2,
    Frame = 3
}
