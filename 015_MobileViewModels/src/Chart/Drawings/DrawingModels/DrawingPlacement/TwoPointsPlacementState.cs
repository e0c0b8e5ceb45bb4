namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;

/// <summary>
/// Which point of a two-point drawing the user places next.
/// </summary>
public enum TwoPointsPlacementState
{
    PlacePointA,
    PlacePointB,
    Finished
}
