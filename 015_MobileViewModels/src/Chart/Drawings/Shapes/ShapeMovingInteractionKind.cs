namespace Mobile.ViewModels.Chart.Drawings.Shapes;

/// <summary>
/// The directions in which a shape may be dragged.
/// </summary>
public enum ShapeMovingInteractionKind
{
    None,
    MoveVertically,
    MoveHorizontally,
    MoveVerticallyAndHorizontally
}
