namespace Mobile.ViewModels.Chart;

/// <summary>
/// DragOrZoom is the first member, so it is the default value.
/// </summary>
public enum ChartMode
{
    DragOrZoom,
    DragDrawings,
    Crosshair,
    DragTrades,
    PlaceDrawing,

    /// <summary>
    /// The mode the chart returns to when a gesture is dropped.
    /// </summary>
    Default = DragOrZoom
}
