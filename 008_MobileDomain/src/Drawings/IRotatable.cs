/*
 * Drawings that can be rotated in a given RotationDirection.
 */
namespace Mobile.Domain.Drawings
{
    public interface IRotatable
    {
        void Rotate(RotationDirection rotationDirection);
    }
}
