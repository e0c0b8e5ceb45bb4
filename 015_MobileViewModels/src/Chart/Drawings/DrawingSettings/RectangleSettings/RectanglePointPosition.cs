namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;

/// <summary>
/// A corner of a rectangle drawing as seen on the screen.
/// </summary>
public enum RectanglePointPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
