namespace Mobile.Views.Canvas;

/// <summary>
/// Specifies how to deal with two intersecting lines
/// </summary>
public enum LineJoin
{
    /// <summary>
    /// The outside edges of the intersection area are extended until they join at
    /// an angle and form a pointed corner.
    /// </summary>
    Miter = 0,

    /// <summary>
    /// The sharp edged intersection area is replaced by a round one.
    /// </summary>
    Round = 1,

    /// <summary>
    /// The sharp edged intersection area is replaced by three segment that end up in a
    /// angular/beveled shaped edge.
    /// </summary>
    Bevel = 2,
}
