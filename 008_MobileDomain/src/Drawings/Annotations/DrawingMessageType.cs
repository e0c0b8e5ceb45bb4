namespace Mobile.Domain.Drawings.Annotations;

/// <summary>
/// What a drawing message does: create a drawing, update its settings, or carry new point
/// positions from one thread's copy of the drawing to the other.
/// </summary>
public enum DrawingMessageType
{
    Create,
    Update,
    UpdatePointFromMainThread,
    UpdatePointFromUIThread
}
