namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// Where a dot is anchored, which decides how its label is placed when rendered.
/// </summary>
public enum AnchorKind
{
    Left,
    Right,
    Top,
    Bottom,
    OnlyVertical,
    OnlyVerticalOnlyText,
    Crosshair,
    XAxisNumber,
    YAxisNumber
}
