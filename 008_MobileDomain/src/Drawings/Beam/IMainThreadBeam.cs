/*
 * Beam drawing defined by start and end points, with line styling, infinite extension, angle
 * display and rotation.
 */
namespace Mobile.Domain.Drawings.Beam
{
    public interface IMainThreadBeam : IMainThreadDrawingWithLines, IDrawingWithExtendToInfinityOption, IDrawingWithShowAngleOption, IRotatable
    {
        IPoint StartPoint { get; }
        IPoint EndPoint { get; }
    }
}
