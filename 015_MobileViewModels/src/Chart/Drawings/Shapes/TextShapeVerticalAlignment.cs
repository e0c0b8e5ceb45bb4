namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// Where a text label sits relative to its anchor point, vertically.
/// </summary>
public enum TextShapeVerticalAlignment
{
    Above,
    Center,
    Below
}
