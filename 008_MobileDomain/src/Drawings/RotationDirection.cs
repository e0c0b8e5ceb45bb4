/*
 * Rotation directions: Counterclockwise is 0 and Clockwise is 1.
 */
namespace Mobile.Domain.Drawings
{
    public enum RotationDirection : int
    {
        Counterclockwise,
        Clockwise
    }
}
