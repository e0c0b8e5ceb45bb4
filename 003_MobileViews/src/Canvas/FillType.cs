namespace Mobile.Views.Canvas;

/// <summary>
/// How to fill the shape
/// </summary>
public enum FillType
{
    /// <summary>
    /// Fill in the interior of the shape
    /// </summary>
    Fill = 0,

    /// <summary>
    /// Draw only the outline of the shape
    /// </summary>
    Stroke = 2,

    /// <summary>
    /// Fill in the interior and draw the outline as well
    /// </summary>
    FillAndStroke = 1,
}
