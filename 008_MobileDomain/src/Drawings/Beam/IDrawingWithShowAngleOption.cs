/*
 * Drawing option for whether the drawing shows its angle, read and written through one property.
 */
namespace Mobile.Domain.Drawings.Beam
{
    public interface IDrawingWithShowAngleOption
    {
        bool ShowAngle { get; set; }
    }
}
