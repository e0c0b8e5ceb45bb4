namespace Mobile.Domain.Drawings.Selection;

/// <summary>
/// Represents different shapes in a selected Rectangle.
/// </summary>
public enum RectangleSelectedShape
{
    /// <summary>
    /// Each letter has a twin with a 1 suffix; O and Frame follow at 8 and 9.
    /// </summary>
    A = 0,
    A1 = 1,
    B = 2,
    B1 = 3,
    C = 4,
    C1 = 5,
    D = 6,
    D1 = 7,
    O = 8,
    Frame = 9,

    /// <summary>
    /// Other names the chart views use for the same parts: the corner handles A (top left) and C
    /// (bottom right), the centre dot and the frame.
    /// </summary>
    SideTopLeft = A,
    SideBottomRight = C,
    ODot = O,
    TextFrame = Frame
}
