namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;

/// <summary>
/// A one-point drawing is placed as soon as it is created.
/// </summary>
public enum OnePointPlacementState
{
    Finished
}
