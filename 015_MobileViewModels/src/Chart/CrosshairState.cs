namespace Mobile.ViewModels.Chart;

/// <summary>
/// Whether the crosshair tool of a chart is off, on, or on with the measuring crosshair.
/// </summary>
public enum CrosshairState
{
    Inactive,
    Active,
    MeasureActive
}
