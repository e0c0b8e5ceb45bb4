namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// Where a text label sits relative to its anchor point, horizontally.
/// </summary>
public enum TextShapeHorizontalAlignment
{
    Left,
    Center,
    Right
}
