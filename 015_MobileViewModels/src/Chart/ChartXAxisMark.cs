namespace Mobile.ViewModels.Chart;

/// <summary>
/// Represents a mark on chart X axis
/// </summary>
/// <param name="Index"> Index of bar in TrendBarView</param>
/// <param name="XPixelCoordinate"> Coordinate of the start of a bar in Chart control</param>
/// <param name="LabelText"> Label text</param>
/// <param name="IsBaseMark"> True if the mark is base mark (i.e. is the first in a sequence with a given step between the marks)</param>
public readonly struct ChartXAxisMark(int index, double xPixelCoordinate, string labelText, bool isBaseMark)
{
    /// <summary>
    /// The struct has no setters, so all four values are fixed by the primary constructor and a
    /// changed mark means a new instance.
    /// </summary>
    public int Index { get; } = index;
    public bool IsBaseMark { get; } = isBaseMark;
    public double XPixelCoordinate { get; } = xPixelCoordinate;
    public string LabelText { get; } = labelText;
}
