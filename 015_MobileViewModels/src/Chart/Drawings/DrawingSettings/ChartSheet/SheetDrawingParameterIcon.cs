namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// The icon of an entry of the drawing parameters sheet.
    /// </summary>
    public enum SheetDrawingParameterIcon
    {
        CoordinateA,
        CoordinateB,
        CoordinateC,
        CoordinateRectangleTopLeft,
        CoordinateRectangleTopRight,
        CoordinateRectangleBottomLeft,
        CoordinateRectangleBottomRight,
        Distance,
        Color,
        BorderColor,
        BackgroundColor,
        Text,
        TextSize,
        Bold,
        Italic,
        Options,
        Levels,
        Magnet
    }
}
