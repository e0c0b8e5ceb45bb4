namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;

/// <summary>
/// Which point of a three-point drawing the user places next.
/// </summary>
public enum ThreePointsPlacementState
{
    PlacePointA,
    PlacePointB,
    PlacePointC,
    Finished
}
