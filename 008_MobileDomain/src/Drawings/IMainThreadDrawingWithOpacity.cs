/*
 * Drawing with an opacity percent, its MinOpacity and MaxOpacity bounds, and a SetOpacitySafe
 * setter.
 */
namespace Mobile.Domain.Drawings
{
    public interface IMainThreadDrawingWithOpacity : IMainThreadDrawing
    {
        int OpacityPercent { get; set; }
        int MinOpacity { get; }
        int MaxOpacity { get; }
        void SetOpacitySafe(int opacityPercent);
    }
}
